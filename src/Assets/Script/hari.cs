/*
 * Swings the metronome needle while saisei is set, turning back past about 40 degrees on either
 * side of upright. While five is set, it holds the needle upright. Playback sets both flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hari : MonoBehaviour
{   private metoronom metronome;
    private omori weight;

    int houkou = 1;
    public float time = 100f;
   
    public bool saisei=false;
    public bool five=false;
    

    void Start()
    {
        metronome = GameObject.Find("Metoronom").GetComponent<metoronom>();
        weight = GameObject.Find("omori").GetComponent<omori>();
        StartCoroutine("hari1");
    }
    IEnumerator hari1()
    {
        yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        yield return new WaitForSeconds(9);
        Debug.Log("rand = "+metronome.rand.ToString()+"from hari");
    }
    void FixedUpdate() 
    {   
        
        Vector3 angles = transform.localEulerAngles;
        float deg_z = angles.z;
        

        // localEulerAngles.z lies between 0 and 360, so a tilt of -40 reads as 320, and these two
        // ranges catch each side.
        if(deg_z > 40f && deg_z < 180f)
        {
            Debug.Log("back1");
            houkou = -1;
        }
        if(deg_z < 320f && deg_z > 180f)
        {
            Debug.Log("back2");
            houkou = 1;
        }
     
        if(saisei)
        {
        // Degrees per fixed step are 80 divided by beat length times time: with BPM 60 and time
        // 100 that is 80/100 = 0.8 degrees each step.
        transform.Rotate(0, 0, 80.0f/ ((60f/weight.BPM)/(1/time) )*(houkou));
        }

        if(five)
        {
            angles.z =0;
            transform.localEulerAngles = angles;
        }
    }
}
