/*
 * Labels a level button with its number and, when started, stores that number as CurrentLevel and
 * loads the Level scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    private int levelNumber;
    public Text levelText;

    public void SetLevelNumber(int levelNumber)
    {
        this.levelNumber = levelNumber;
        levelText.text = levelNumber.ToString();
    }

    private void StartLevel()
    {
        PlayerPrefs.SetInt("CurrentLevel", levelNumber);
        Application.LoadLevel("Level");
    }
}
