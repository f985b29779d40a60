/*
 * Slides the object toward the centre after the first click. Nine seconds later it pushes the
 * object outward from the centre until it passes x of 5 or -5. A chain of coroutines sets Click1
 * and then Time1, and Update moves the object according to these flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class katen_sin : MonoBehaviour
{   bool Click1 = false;
    bool Time1 = false;
    void Start()
    {
        StartCoroutine("ClickWait1");
        
    }
    IEnumerator ClickWait1()
    {
        Debug.Log("クリックで進む1");
        yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        Debug.Log("クリックで進んだ1");
        StartCoroutine("Click1_true");
        yield return new WaitForSeconds(9);
        StartCoroutine("Time1_true");
    }

    IEnumerator Click1_true()
    {
        Click1 = new Truereturn().Returns(Click1);
        Debug.Log("Click１はTrue");
        yield break;
        
    }
    IEnumerator Time1_true()
    {   
        Time1 = new Truereturn().Returns(Time1);
        Debug.Log("Time１はTrue");
        // Clearing Click1 stops the inward slide so it does not work against the outward push.
        Click1 = false;
        Debug.Log("Click1はfalse");
        yield break;
    }
    void Update()
    {
        Vector2 position = transform.position;

        if(Click1)
        {
             if(position.x<-1.5)
             gameObject.transform.Translate(0.04f, 0, 0);
             else if(position.x>1.5)
             gameObject.transform.Translate(-0.04f, 0, 0);

        }
        
        if(Time1)
        {   
            // An object left of centre moves further left and one right of centre moves further
            // right, 0.06 units a frame.
            if(position.x<0&&position.x>-5)
             gameObject.transform.Translate(-0.06f, 0, 0);

            else if(position.x>0&&position.x<5)
             gameObject.transform.Translate(0.06f, 0, 0);
             
        }
        
    }
    public class Truereturn 
    {   bool returned;
        /// <summary>
        /// Ignores its argument and always returns true.
        /// </summary>
        public bool Returns(bool returned)
    {   returned=true;
        return returned;
        
    }
    }
}
