/*
 * Picks the hidden tempo and plays the metronome click. Start sets rand between 4 and 22, so BPM
 * is 40 to 220, and derives the beat interval f. After the first click, clicks repeat every f
 * seconds starting at two seconds. Update cancels them when the seven-second timer ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class metoronom : MonoBehaviour
{   
    bool timeUp=false, stopped = false;
    public AudioClip audioClip;
    AudioSource audioSource;

    public int rand;
    public float f;
    
    void Start()
    {   
        
        rand = Random.Range(4,23);
        Debug.Log("rand="+rand.ToString());
        Debug.Log((rand*10).ToString()+"BPM");
        // At rand 12 the BPM is 120 and f is 0.5 s.
        f = 60f/(rand*10);
        Debug.Log(f);
        Debug.Log("OK_M");
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.clip = audioClip;
        StartCoroutine("METORO");
    }
    IEnumerator METORO()
    {
        yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        Debug.Log("クリックで進んだMETORO");
        InvokeRepeating("Sound",2f,f);
        yield return new WaitForSeconds(7);
        timeUp=true;

    }
    public void Sound()
    {   audioSource.Play();
        Debug.Log("ring");
    }
    void Update()
    {   if(timeUp && !stopped)
        {   CancelInvoke();
            Debug.Log("Invoke stop");
            stopped=true;
        }
        
    }

    

}
