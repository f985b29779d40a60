/*
 * Moves the object 0.5 units along its x axis every frame.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    
    void Start()
    {
        
    }

    void Update()
    {
        gameObject.transform.Translate(0.5f, 0, 0);
    }
}
