/*
 * After the first mouse press, slides the object toward the centre by 0.03 units a frame until its
 * x lies within -1.5 to 1.5.
 */
using UnityEngine;

public class kaaten : MonoBehaviour
{   bool click_time = false;
    

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {   
        Vector2 position = transform.position;
        
        if(!click_time && Input.GetMouseButton(0))
        {   
           
            // The flag stays set, so releasing the button does not stop the slide.
            click_time = true;
            
        }
        if(click_time)
        {
             if(position.x<-1.5)
             gameObject.transform.Translate(0.03f, 0, 0);
             else if(position.x>1.5)
             gameObject.transform.Translate(-0.03f, 0, 0);
        }
        
    
    }
}
