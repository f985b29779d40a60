/*
 * Holds the player's guessed BPM and moves the weight object as it changes. Nine seconds after the
 * first click it shows 40 BPM and enables the arrow keys. Up lowers BPM by 10 and moves the weight
 * up; Down raises it and moves the weight down. Keys are ignored once the answer is given or while
 * a replay plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class omori : MonoBehaviour
{   private answer_1 answerButton;
    private Playback playback;
    
    public Button answer;
    public GameObject PlayBack;

    public Text text3;

    public bool Timeend=false;
    public int BPM;

    void Start()
    {   answerButton = answer.GetComponent<answer_1>();
        playback = PlayBack.GetComponent<Playback>();
        StartCoroutine("BPMtext");
        
    }

    
    IEnumerator BPMtext()
    {
        yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        yield return new WaitForSeconds(9);
        Timeend = true;
        text3.enabled = true;
        BPM = 40;
        text3.text = BPM.ToString() + "BPM";    


    }

    // Update is called once per frame
    void Update()
    {
        
        if(Timeend && !answerButton.Buttonpush && !playback.playpush && BPM>=40&&BPM<=230)
        {
            // The BPM>40 check keeps 40 as the floor, so pressing Up at 40 does nothing.
            if(BPM>40 && Input.GetKeyDown(KeyCode.UpArrow))
            {   
                transform.Translate(0, 0.15f, 0);
                BPM-=10;
                text3.text = BPM.ToString() + "BPM";
                

                
            }
            if(BPM<230 && Input.GetKeyDown(KeyCode.DownArrow))
            {
                transform.Translate(0, -0.15f, 0);
                BPM+=10;
                text3.text = BPM.ToString() + "BPM";
            }
        }
    }
}
