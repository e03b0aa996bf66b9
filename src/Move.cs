/*
 * Moves the player one grid cell per swipe on the grid held by the levelManager's LevelMaker,
 * pushing a box when the cell beyond it is free. Update animates the player and any pushed box
 * each frame and ignores input until the player arrives. When a pushed box lands, WinTest is
 * called. SetPlayerValues must run first.
 */
using UnityEngine;

public class Move : MonoBehaviour {

    private int playerX;
    private int playerY;
    private bool imMoving;
    private bool imPushing;
    private GameObject levelManager;
    private int xOffset;
    private int yOffset;
    private int blockSize;
    private GameObject boxToPush;
    private Vector2 boxNewPosition;

    /// <summary>
    /// A negative x means no touch start is pending; it is reset after each swipe, so one touch
    /// gives at most one move.
    /// </summary>
    private Vector2 touchOrigin = -Vector2.one;

	// Use this for initialization
	void Start () {
        levelManager = GameObject.FindGameObjectWithTag("levelManager");
        
    }
	
    // Update is called once per frame
	void Update () {
		if (Input.touchCount>0 && !imMoving)
        {
            Touch myTouch = Input.touches[0];

            if (myTouch.phase == TouchPhase.Began && !imMoving)
            {
                touchOrigin = myTouch.position;
            }
            else if (myTouch.phase == TouchPhase.Ended && touchOrigin.x >= 0 && !imMoving)
            {
                Vector2 touchEnd = myTouch.position;
                float x = touchEnd.x - touchOrigin.x;
                float y = touchEnd.y - touchOrigin.y;
                touchOrigin.x = -1;
                // The larger axis of the swipe decides the direction, and equal sizes count as
                // vertical. Left moves flip the sprite by rotation and right moves restore it.
                if (Mathf.Abs(x) > Mathf.Abs(y))
                {
                    if (x > 0)
                    {
                        MoveByXY(1, 0);
                        gameObject.GetComponent<RectTransform>().rotation = Quaternion.identity;
                    }
                        
                    else
                    {
                        MoveByXY(-1, 0);
                        gameObject.GetComponent<RectTransform>().rotation = new Quaternion(0, 180f, 0, 0);
                    }
                        
                }
                else
                {
                    if (y > 0)
                        MoveByXY(0, 1);
                    else
                        MoveByXY(0, -1);
                }
                
            }
        }
        

        if (imMoving)
            MovingAnimation();
        if (imPushing)
            BoxMovingAnimation();

	}

    private void MoveByXY(int x, int y)
    {
        // Cell values 0 and 3 can be entered and 2 and 5 hold a box; any other value blocks the
        // move, and nothing changes.
        if (levelManager.GetComponent<LevelMaker>().GetBlockValue(playerX + x, playerY + y) == 0 || levelManager.GetComponent<LevelMaker>().GetBlockValue(playerX + x, playerY + y) == 3) //didn't hit wall and no box
        {
            playerX += x;
            playerY += y;
            imMoving = true;
        }
        else if (levelManager.GetComponent<LevelMaker>().GetBlockValue(playerX + x, playerY + y) == 2 || levelManager.GetComponent<LevelMaker>().GetBlockValue(playerX + x, playerY + y) == 5) //hit a box
        {
            // A box moves only when the cell two steps away holds 0 or 3; for a player at (2, 2)
            // pushing right, the box at (3, 2) goes to (4, 2).
            if (levelManager.GetComponent<LevelMaker>().GetBlockValue(playerX + x + x, playerY + y + y) == 0 || levelManager.GetComponent<LevelMaker>().GetBlockValue(playerX + x + x, playerY + y + y) == 3) //can move the box
            {
                boxToPush = levelManager.GetComponent<LevelMaker>().GetBox(playerX + x, playerY + y);
                playerX += x;
                playerY += y;
                // playerX already points at the box's old cell here, so adding the step once more
                // gives the box's target cell in anchored units.
                boxNewPosition = new Vector2((playerX + x) * blockSize - xOffset, (playerY + y) * blockSize + yOffset);
                imMoving = true;
                imPushing = true;


                // Moving a box subtracts 2 from its old cell and adds 2 to the new one, so 2
                // becomes 0, 5 becomes 3, and the target's 0 or 3 becomes 2 or 5.
                levelManager.GetComponent<LevelMaker>().SetBlockValue(playerX, playerY, levelManager.GetComponent<LevelMaker>().GetBlockValue(playerX, playerY) - 2); //decrease current box data
                levelManager.GetComponent<LevelMaker>().SetBlockValue(playerX + x, playerY + y, levelManager.GetComponent<LevelMaker>().GetBlockValue(playerX + x, playerY + y) + 2); //increase new box block data

                levelManager.GetComponent<LevelMaker>().SetNewBoxPosition(playerX,playerY,playerX+x,playerY+y);

            }
        }
    }
    
    private void MovingAnimation()
    {
        // MoveTowards steps 10 units per frame and lands exactly on the target, so the equality
        // test below ends the move.
        gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(gameObject.GetComponent<RectTransform>().anchoredPosition, playerNewPosition(), 10f);
        if (gameObject.GetComponent<RectTransform>().anchoredPosition == playerNewPosition())
            imMoving = false;
    }
    private void BoxMovingAnimation()
    {
        // The box moves at 20 units per frame, twice the player's speed.
        boxToPush.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(boxToPush.gameObject.GetComponent<RectTransform>().anchoredPosition, boxNewPosition, 20f);
        if (boxToPush.gameObject.GetComponent<RectTransform>().anchoredPosition == boxNewPosition)
        {
            imPushing = false;
            boxToPush = null;
            levelManager.GetComponent<LevelMaker>().WinTest();
        }
            
    }

    public void SetPlayerValues(int playerX, int playerY, int xOffset, int yOffset, int blockSize)
    {
        this.playerX = playerX;
        this.playerY = playerY;
        this.xOffset = xOffset;
        this.yOffset = yOffset;
        this.blockSize = blockSize;
        // Snaps the player straight onto its start cell without animating.
        gameObject.GetComponent<RectTransform>().anchoredPosition = playerNewPosition();
    }

    private Vector2 playerNewPosition()
    {
        // Example: blockSize 100, xOffset 250, yOffset 50, cell (3, 2) gives (50, 250).
        return new Vector2(playerX * blockSize - xOffset, playerY * blockSize + yOffset);
    }



}
