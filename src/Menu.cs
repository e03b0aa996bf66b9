/*
 * Main menu that makes sure one level is unlocked, then chooses which level the Level scene should
 * load or opens the other menu scenes.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

    // MaxLevel is the highest unlocked level, which is at least level 1.
    void Start ()
    {
        if (PlayerPrefs.GetInt("MaxLevel") < 1) { PlayerPrefs.SetInt("MaxLevel", 1); }
    }
    
    private void NewGame()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Application.LoadLevel("Level");
    }

    private void ChooseLevel()
    {
        Application.LoadLevel("ChooseLevel");
    }

    private void HowToPlay()
    {
        Application.LoadLevel("HowToPlay");
    }

    private void Play()
    {
        // Continues from the highest unlocked level, and below 2 that is level 1.
        if (PlayerPrefs.GetInt("MaxLevel") < 2) { PlayerPrefs.SetInt("CurrentLevel", 1); }
        else { PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("MaxLevel")); }
        Application.LoadLevel("Level");
    }
}
