/*
 * Hides the answer object and two result texts when the scene starts, using a coroutine that
 * finishes at its first step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Button_answer : MonoBehaviour
{   private omori weight;

    public GameObject answer;

    public Text Text4;
    public Text Text5;


    void Start()
    {
        weight = GameObject.Find("omori").GetComponent<omori>();
        StartCoroutine("Timer");
        
    }
    IEnumerator Timer()
    {
        
        Debug.Log("Button false");
        answer.SetActive(false);
        Text4.enabled = false;
        Text5.enabled = false;
        // Nothing before this yields, so all the hiding happens during the Start frame.
        yield break;
        
    }

    void Update()
    {
        
    }



    
}
