/*
 * Any touch advances CurrentLevel by one, unlocks one more level when that passes MaxLevel, and
 * reloads the Level scene.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0) {

            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
            if (PlayerPrefs.GetInt("CurrentLevel") > PlayerPrefs.GetInt("MaxLevel"))
            {
                PlayerPrefs.SetInt("MaxLevel", PlayerPrefs.GetInt("MaxLevel") + 1);
            }
            Application.LoadLevel("Level");
        
            }
	}
}
