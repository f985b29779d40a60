/*
 * Hides the assigned text whenever the left mouse button is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class text_hyouzi_hihyouzi : MonoBehaviour
{
    
    [SerializeField] Text text;
    void Update()
    {   
        if(Input.GetMouseButton(0))    
        {
            text.enabled=false;
        }
    }
}
