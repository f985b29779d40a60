using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Playback : MonoBehaviour
{   private metoronom script1;
    private omori script2;
    private hari script3;
    private answer_1 script4;

    public GameObject answer;
    public GameObject playbackButton;
    public bool playpush = false;
    bool fivetime = false;
    
    void Start()
    {   script1 = GameObject.Find("Metoronom").GetComponent<metoronom>();
        script2 = GameObject.Find("omori").GetComponent<omori>();
        script3 = GameObject.Find("metoro's hari").GetComponent<hari>();
        script4 = answer.GetComponent<answer_1>();
        playbackButton.SetActive(false);

        
    }
    

    void Update()
    {
        if(fivetime)
        {
            CancelInvoke();
            fivetime=false;
            playpush=false;
            script3.five=true;
            script3.saisei=false;
        }
    }

    public void OnClick()
    {
        if(!script4.Buttonpush && !playpush)
        {
            playpush = true;
            script3.saisei=true;
            script3.five=false;
            StartCoroutine("FIVE");
            InvokeRepeating("PlayBack",60f/(2*script2.BPM),60f/script2.BPM);
            
        }
    }
    IEnumerator FIVE()
    {
        yield return new WaitForSeconds(5);
        fivetime=true;
    }
    void PlayBack()
    {
        script1.Sound();
    }
    
  
}
