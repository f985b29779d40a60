/*
 * Replays the metronome click at the player's chosen BPM for five seconds when the playback button
 * is pressed, but only before the answer is given and when no replay is running. OnClick sets the
 * needle's flags so it swings, schedules repeated clicks, and starts a five-second coroutine.
 * Update then cancels the clicks and returns the needle to upright.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Playback : MonoBehaviour
{   private metoronom metronome;
    private omori weight;
    private hari needle;
    private answer_1 answerButton;

    public GameObject answer;
    public GameObject playbackButton;
    public bool playpush = false;
    bool fivetime = false;
    
    void Start()
    {   metronome = GameObject.Find("Metoronom").GetComponent<metoronom>();
        weight = GameObject.Find("omori").GetComponent<omori>();
        needle = GameObject.Find("metoro's hari").GetComponent<hari>();
        answerButton = answer.GetComponent<answer_1>();
        playbackButton.SetActive(false);

        
    }
    

    void Update()
    {
        if(fivetime)
        {
            CancelInvoke();
            fivetime=false;
            playpush=false;
            needle.five=true;
            needle.saisei=false;
        }
    }

    public void OnClick()
    {
        if(!answerButton.Buttonpush && !playpush)
        {
            playpush = true;
            needle.saisei=true;
            needle.five=false;
            StartCoroutine("FIVE");
            // The first click comes after half a beat, then one comes each beat: at BPM 60 that is
            // after 0.5 s, then every 1 s.
            InvokeRepeating("PlayBack",60f/(2*weight.BPM),60f/weight.BPM);
            
        }
    }
    IEnumerator FIVE()
    {
        yield return new WaitForSeconds(5);
        fivetime=true;
    }
    void PlayBack()
    {
        metronome.Sound();
    }
    
  
}
