/*
 * Builds a paged grid of level buttons covering 30 indexes per page, using the unlocked count in
 * MaxLevel. Paging shifts the first/last window by 30, destroys the current buttons by tag and
 * rebuilds. An arrow is switched on only when its neighbouring page exists.
 */
using UnityEngine;

public class LevelsList : MonoBehaviour {

    private int first;
    private int last;
    private int horizontalPosition;
    private int verticalPosition;
    public GameObject levelBox;
    public GameObject myCanvas;
    public GameObject nextPageArrow;
    public GameObject prevPageArrow;

	// Use this for initialization
	void Start () {
        first = 0;
        last = 30;
        showLevels(first, last);
        

        prevPageArrow.SetActive(false);
        if (last > PlayerPrefs.GetInt("MaxLevel")) { nextPageArrow.SetActive(false); }

    }



    /// <summary>
    /// Lays out indexes first to last minus one in rows of five, 150 units apart, and shows index 0
    /// as level 1. Only indexes below MaxLevel get a button, so with MaxLevel 7 the first page
    /// shows levels 1 to 5, then 6 and 7 on a second row.
    /// </summary>
    private void showLevels(int first, int last)
    {
        horizontalPosition = -300;
        verticalPosition = 525;
        for (int i = first; i < last; i++)
        {
            if (i % 5 == 0) { horizontalPosition = -300; verticalPosition -= 150; }
            if (i < PlayerPrefs.GetInt("MaxLevel"))
            {
                GameObject thisLevel = Instantiate(levelBox, new Vector3(horizontalPosition, verticalPosition, 1), Quaternion.identity) as GameObject;
                thisLevel.transform.SetParent(myCanvas.transform, false);
                thisLevel.gameObject.GetComponent<LevelSelect>().SetLevelNumber(i + 1);
                horizontalPosition += 150;
            }
            
        }
        if (first > 0) {
            prevPageArrow.SetActive(true);
        }
        else
        {
            prevPageArrow.SetActive(false);
        }
        // The next arrow appears while index last is still unlocked: with MaxLevel 31 and last 30,
        // level 31 is left for the next page.
        if (last<PlayerPrefs.GetInt("MaxLevel")) {
            nextPageArrow.SetActive(true);
        }
        else
        {
            nextPageArrow.SetActive(false);
        }
    }

    
    private void EmptyMenu()
    {
        GameObject[] allBoxes = GameObject.FindGameObjectsWithTag("levelBox");
        foreach (GameObject thisBox in allBoxes)
            Destroy(thisBox);
    }

    private void NextPage()
    {
        first += 30;
        last += 30;
        EmptyMenu();
        showLevels(first, last);
    }

    private void PrevPage()
    {
        first -= 30;
        last -= 30;
        EmptyMenu();
        showLevels(first, last);
    }

    private void GoBack()
    {
        Application.LoadLevel("Menu");
    }

}
