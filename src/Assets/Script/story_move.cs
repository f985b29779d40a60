/*
 * Drives the story text through the round. After the first click it hides the intro texts. Nine
 * seconds later it shows the answer and playback buttons and an instruction. When the answer
 * button reports finish, it waits two seconds, asks for a click and loads the title scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class story_move : MonoBehaviour
{   public GameObject ans;
    public GameObject Play;
    public GameObject answer_after;
    answer_1 answerButton;
    public Text text1;
    public Text text2;
    public Text text5;

    bool once = false;  

    

    void Start()
    {   
        answerButton = answer_after.GetComponent<answer_1>();
        StartCoroutine("ClickWait2");
    }
    IEnumerator ClickWait2()
    {
        Debug.Log("クリックで進む2");
        yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        Debug.Log("クリックで進んだ2");
        text1.enabled = false;
        text2.enabled = false;
        yield return new WaitForSeconds(9);
        ans.SetActive(true);
        Play.SetActive(true);
        StartCoroutine("TextChange1");
        text1.enabled = true;

    }
    IEnumerator TextChange1()
    {
        text1.text = "上矢印と下矢印で\nメトロノームを調整しよう！！";
        yield break;
    }
    void Update()
    {
        // once is set at the coroutine's first step, which runs before StartCoroutine returns, so
        // finish starts only once.
        if(answerButton.finish && !once)
        {
            StartCoroutine("finish");
        }
    }
    IEnumerator finish()
    {   
        once = true;
        yield return new WaitForSeconds(2);
        text5.text="クリックでタイトルに戻る";
        yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        
        LoadTitle();
    }
    void LoadTitle()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("title");
    }


}
