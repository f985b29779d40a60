/*
 * Reveals the answer when clicked. It hides the BPM text, shows the two result texts, waits two
 * seconds, then shows the metronome's BPM and whether the player's BPM matches it. Buttonpush
 * blocks repeat clicks and locks the other controls. finish tells other scripts the round is over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class answer_1 : MonoBehaviour
{   public bool Buttonpush;

    public Text text3;
    public Text Text4;
    public Text Text5;
    public bool finish=false;
    
    metoronom metronome;
    omori weight;
    void Start()
    {
        metronome = GameObject.Find("Metoronom").GetComponent<metoronom>();
        weight = GameObject.Find("omori").GetComponent<omori>();
    }   

    public void OnClick()
    {
        if(!Buttonpush)
        {
            StartCoroutine("ANSWER");
        }
        

        
    }
    IEnumerator ANSWER()
    {
        text3.enabled = false;
        Text4.enabled= true;
        Text5.enabled = true;
        Buttonpush =true;

        Text4.text = "正解は。。。";
        yield return new WaitForSeconds(2);
        Text4.text = (metronome.rand*10).ToString()+ "BPM";

        // metronome.rand counts in tens, so rand 12 matches a BPM of 120.
        if(weight.BPM == metronome.rand*10)
        {
            Text5.text= "正解！！";
            finish = true;
        }
        else{
            Text5.text= "不正解！！";
            finish = true;
        }


    }


}
