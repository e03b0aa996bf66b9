/*
 * Returns to the Menu scene as soon as any touch is registered.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameCleared : MonoBehaviour
{	
    void Update ()
    {
        if (Input.touchCount>0)
        {
            Application.LoadLevel("Menu");
        }
    }
}
