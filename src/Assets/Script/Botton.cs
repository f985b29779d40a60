/*
 * Loads the scene named main when a UI event calls SwitchScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Botton : MonoBehaviour
{
    public void SwitchScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("main");
    }

}
