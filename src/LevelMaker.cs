/*
 * Builds a grid puzzle level on a UI canvas and keeps its state while it is played. Start reads
 * the level number from PlayerPrefs and fills an integer grid with walls, boxes and targets for
 * that number. It passes the start cell and grid offsets to the player's Move component, then
 * spawns one UI object per cell inside a ring of walls. After that the grid and a matching array
 * of box objects are shared state: the public accessors read and rewrite cells and move box
 * references, and WinTest switches scene once no target code is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMaker : MonoBehaviour {

	/// <summary>
	/// Level grid of cell codes indexed [x, y]: 0 floor, 1 wall, 2 box, 3 target.
	/// SetUpLevelDimensions reallocates it, so it is null until a level case runs, and outside code
	/// changes it only through SetBlockValue.
	/// </summary>
	private int[,] table;
	/// <summary>
	/// Box objects by cell, the same shape as table, with null in every cell that holds no box.
	/// Only MakeMyLevel fills it, and SetNewBoxPosition keeps it in step afterwards.
	/// </summary>
	private GameObject[,] boxTable;
	/// <summary>
	/// Grid size in cells, set per level by SetUpLevelDimensions; both stay 0 when the level number
	/// has no case.
	/// </summary>
	private int levelHeight, levelWidth;
	/// <summary>
	/// Pixel sizes: blockSize is one cell's side, menuBarSize is the menu bar height, and padding
	/// is the half-cell shift applied on x for even widths.
	/// </summary>
	private int blockSize, menuBarSize, padding;
	/// <summary>
	/// Prefabs spawned per cell (ground, wall, box, and symbol for targets), plus the menu bar,
	/// which is read only for its height, and the background, which is moved behind the grid after
	/// building.
	/// </summary>
	public GameObject ground, wall, box, symbol, menuBar, background;
	/// <summary>
	/// Found by tag in Start; it must carry a Move component, because InitialiseMyLevel calls it.
	/// </summary>
	private GameObject player;
	/// <summary>
	/// Start cell of the player in grid coordinates; it is copied to Move and never written into
	/// table.
	/// </summary>
	private int playerX, playerY;
	/// <summary>
	/// Parent of every spawned cell; sibling order under it decides what draws on top.
	/// </summary>
	public GameObject myCanvas;
	/// <summary>
	/// Shows the level number once in Start.
	/// </summary>
	public Text levelText;

	// Use this for initialization
	void Start () {
		// FindGameObjectWithTag returns null when no object has the tag, and the GetComponent call
		// in InitialiseMyLevel would then throw.
		player = GameObject.FindGameObjectWithTag ("Player");
		// The cell pitch comes from the box prefab's RectTransform width, truncated to int, so a
		// width of 100.7 gives 100; every prefab is laid out on that pitch.
		blockSize = (int)box.GetComponent<RectTransform> ().sizeDelta.x;
		// Only the menu bar's height is used: half of it is subtracted from every y, which shifts
		// the grid down by that amount.
		menuBarSize = (int)menuBar.GetComponent<RectTransform> ().sizeDelta.y;
		// blockSize and menuBarSize must be set before this call, because InitialiseMyLevel
		// computes the offsets for Move from them. PlayerPrefs.GetInt returns 0 when the key is
		// missing, and 0 has no case.
		InitialiseMyLevel (PlayerPrefs.GetInt("CurrentLevel"));
		// Must follow InitialiseMyLevel, which allocates table and sets the size and padding this
		// reads.
		MakeMyLevel ();
		levelText.text = "Level: " + PlayerPrefs.GetInt ("CurrentLevel");
	}

	/// <summary>
	/// Each case sets the player cell and the grid size, then marks walls (1), boxes (2) and
	/// targets (3) as table[x, y]. x runs up to levelWidth - 1 and y up to levelHeight - 1.
	/// </summary>
	private void InitialiseMyLevel (int levelNumber) {
		// A number with no case leaves table null and both sizes 0. MakeMyLevel then places only
		// border walls and skips its cell loop, so table is never indexed.
		switch (levelNumber) {
		case 1:
			// Level 1 is a 4 by 4 grid with boxes at (1,2) and (2,1) and targets at (1,3) and
			// (3,1); the player starts at (0,0), the leftmost column and lowest row.
			SetUpPlayerPosition (0,0);
			// SetUpLevelDimensions allocates a fresh zeroed array, so the cell writes must come
			// after it. Every cell not named stays 0 (floor), including the player's start cell.
			SetUpLevelDimensions (4,4);
			table [0,2]=1;
			table [0,3]=1;
			table [1,2]=2;
			table [1,3]=3;
			table [2,0]=1;
			table [2,1]=2;
			table [2,2]=1;
			table [2,3]=1;
			table [3,0]=1;
			table [3,1]=3;
			table [3,2]=1;
			break;
		case 2:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (4,4);
			table [0,3]=1;
			table [1,0]=1;
			table [1,2]=2;
			table [2,0]=1;
			table [2,1]=2;
			table [3,0]=1;
			table [3,1]=3;
			table [3,2]=1;
			table [3,3]=3;
			break;
		case 3:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (4,4);
			table [0,1]=1;
			table [1,0]=3;
			table [1,1]=2;
			table [2,0]=1;
			table [2,2]=2;
			table [3,0]=3;
			break;
		case 4:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (6,6);
			table [0,4]=1;
			table [0,5]=1;
			table [1,0]=1;
			table [1,2]=1;
			table [1,4]=1;
			table [1,5]=1;
			table [2,2]=2;
			table [2,3]=2;
			table [2,4]=1;
			table [2,5]=1;
			table [3,0]=3;
			table [3,2]=2;
			table [3,4]=1;
			table [3,5]=1;
			table [4,0]=3;
			table [4,5]=1;
			table [5,0]=1;
			table [5,1]=1;
			table [5,4]=3;
			table [5,5]=1;
			break;
		case 5:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (5,5);
			table [0,2]=1;
			table [0,3]=1;
			table [0,4]=3;
			table [1,0]=3;
			table [1,3]=1;
			table [2,1]=2;
			table [2,2]=2;
			table [2,3]=2;
			table [3,1]=1;
			table [3,3]=1;
			table [4,0]=3;
			break;
		case 6:
			// The player's start cell (1,1) gets no write below, so it stays floor; only the Move
			// component knows the player is there.
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (6,6);
			table [0,0]=3;
			table [0,5]=3;
			table [1,0]=1;
			table [1,4]=1;
			table [2,2]=2;
			table [3,1]=2;
			table [3,2]=2;
			table [3,3]=2;
			table [3,5]=1;
			table [4,2]=2;
			table [4,5]=3;
			table [5,2]=3;
			table [5,3]=1;
			table [5,4]=3;
			break;
		case 7:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (5,5);
			table [0,0]=3;
			table [1,0]=1;
			table [1,3]=2;
			table [2,0]=3;
			table [2,2]=2;
			table [2,3]=1;
			table [3,1]=2;
			table [4,0]=1;
			table [4,1]=1;
			table [4,2]=1;
			table [4,4]=3;
			break;
		case 8:
			SetUpPlayerPosition (0,0);
			// Width 6 and height 7 differ here. With blockSize 100, padding is 50 on x, while y
			// gets no half-cell shift, so rows 0..6 sit at -300..300 before the menu bar offset.
			SetUpLevelDimensions (6,7);
			table [0,2]=1;
			table [0,6]=3;
			table [1,1]=2;
			table [1,4]=1;
			table [1,6]=1;
			table [2,0]=1;
			table [2,3]=2;
			table [2,4]=1;
			table [4,3]=1;
			table [4,4]=1;
			table [5,0]=3;
			table [5,1]=1;
			break;
		case 9:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (7,7);
			table [1,5]=1;
			table [2,2]=1;
			table [2,3]=2;
			table [2,5]=1;
			table [3,4]=1;
			table [3,6]=3;
			table [4,2]=1;
			table [5,2]=3;
			table [5,3]=1;
			table [5,4]=2;
			table [5,5]=1;
			table [6,3]=1;
			break;
		case 10:
			SetUpPlayerPosition (0,1);
			SetUpLevelDimensions (5,5);
			table [1,0]=3;
			table [1,3]=1;
			table [2,0]=1;
			table [2,2]=2;
			table [2,3]=2;
			table [3,3]=1;
			table [4,2]=1;
			table [4,4]=3;
			break;
		case 11:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (6,6);
			table [1,4]=2;
			table [2,4]=1;
			table [2,5]=3;
			table [3,2]=1;
			table [3,3]=3;
			table [3,4]=1;
			table [4,3]=2;
			table [5,2]=1;
			table [5,3]=1;
			table [5,4]=1;
			table [5,5]=1;
			break;
		case 12:
			SetUpPlayerPosition (2,2);
			SetUpLevelDimensions (5,5);
			table [0,2]=1;
			table [1,0]=3;
			table [1,1]=2;
			table [2,1]=3;
			table [2,3]=1;
			table [3,1]=1;
			table [3,3]=2;
			table [4,3]=1;
			break;
		case 13:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (8,8);
			table [0,1]=1;
			table [0,2]=3;
			table [1,4]=1;
			table [2,2]=1;
			table [2,3]=1;
			table [3,2]=1;
			table [3,3]=1;
			table [3,4]=2;
			table [3,5]=1;
			table [4,5]=2;
			table [5,2]=1;
			table [5,3]=1;
			table [5,4]=2;
			table [5,5]=1;
			table [6,2]=1;
			table [6,3]=1;
			table [7,3]=3;
			table [7,4]=1;
			table [7,5]=3;
			break;
		case 14:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (7,7);
			table [2,1]=1;
			table [2,3]=1;
			table [2,4]=2;
			table [2,5]=1;
			table [2,6]=1;
			table [3,5]=1;
			table [3,6]=3;
			table [4,4]=1;
			table [5,1]=1;
			break;
		case 15:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (6,6);
			table [0,1]=1;
			table [0,5]=3;
			table [1,2]=2;
			table [2,1]=2;
			table [2,4]=1;
			table [2,5]=1;
			table [3,2]=1;
			table [3,3]=1;
			table [5,4]=1;
			table [5,5]=3;
			break;
		case 16:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (6,6);
			table [0,1]=1;
			table [0,5]=3;
			table [1,1]=2;
			table [1,4]=1;
			table [1,5]=1;
			table [2,0]=3;
			table [2,2]=2;
			table [2,4]=1;
			table [2,5]=3;
			table [3,0]=1;
			table [3,1]=2;
			table [3,2]=1;
			table [5,0]=1;
			break;
		case 17:
			SetUpPlayerPosition (1,0);
			SetUpLevelDimensions (6,6);
			table [0,2]=1;
			table [1,1]=2;
			table [1,3]=2;
			table [2,4]=1;
			table [2,5]=1;
			table [3,1]=1;
			table [3,3]=1;
			table [4,1]=3;
			table [5,4]=1;
			table [5,5]=3;
			break;
		case 18:
			SetUpPlayerPosition (1,2);
			SetUpLevelDimensions (6,6);
			table [0,2]=1;
			table [0,5]=1;
			table [1,1]=2;
			table [1,4]=2;
			table [2,1]=2;
			table [2,2]=1;
			table [3,2]=1;
			table [3,4]=1;
			table [4,1]=1;
			table [4,4]=3;
			table [4,5]=3;
			table [5,3]=1;
			table [5,5]=3;
			break;
		case 19:
			SetUpPlayerPosition (0,1);
			SetUpLevelDimensions (7,7);
			table [1,1]=2;
			table [2,2]=1;
			table [2,4]=1;
			table [3,2]=1;
			table [4,0]=1;
			table [4,3]=1;
			table [5,1]=1;
			table [5,6]=1;
			table [6,2]=3;
			table [6,3]=1;
			break;
		case 20:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (6,6);
			table [1,2]=2;
			table [1,4]=2;
			table [2,0]=1;
			table [2,3]=1;
			table [3,2]=1;
			table [3,3]=3;
			table [3,4]=1;
			table [5,0]=3;
			table [5,1]=1;
			table [5,2]=1;
			table [5,5]=1;
			break;
		case 21:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,4]=2;
			table [2,1]=2;
			table [2,2]=1;
			table [2,3]=1;
			table [2,5]=2;
			table [3,0]=1;
			table [3,2]=3;
			table [3,3]=3;
			table [3,4]=1;
			table [4,0]=1;
			table [4,1]=2;
			table [4,2]=3;
			table [4,3]=3;
			table [5,0]=1;
			table [5,3]=1;
			table [5,4]=1;
			table [6,0]=1;
			table [6,1]=1;
			table [6,3]=1;
			break;
		case 22:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,0]=1;
			table [1,1]=1;
			table [1,2]=2;
			table [1,3]=2;
			table [2,2]=2;
			table [3,2]=1;
			table [3,3]=1;
			table [3,5]=1;
			table [4,1]=3;
			table [4,5]=1;
			table [5,1]=3;
			table [5,2]=1;
			table [5,5]=3;
			table [6,5]=1;
			break;
		case 23:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (7,7);
			table [0,4]=1;
			table [1,3]=1;
			table [1,4]=1;
			table [2,0]=1;
			table [2,2]=2;
			table [3,4]=1;
			table [4,0]=1;
			table [4,1]=1;
			table [4,2]=2;
			table [4,3]=1;
			table [4,4]=1;
			table [4,6]=1;
			table [5,1]=3;
			table [5,4]=2;
			table [5,6]=3;
			table [6,2]=1;
			table [6,4]=1;
			table [6,5]=3;
			break;
		case 24:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,5]=1;
			table [0,6]=3;
			table [1,0]=1;
			table [1,1]=2;
			table [1,3]=1;
			table [1,5]=3;
			table [2,0]=1;
			table [2,3]=1;
			table [2,4]=1;
			table [3,0]=1;
			table [3,1]=2;
			table [3,6]=1;
			table [4,4]=1;
			table [4,6]=1;
			table [6,5]=1;
			break;
		case 25:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (6,6);
			table [1,1]=2;
			table [1,2]=2;
			table [2,2]=2;
			table [2,4]=1;
			table [2,5]=1;
			table [3,1]=1;
			table [3,3]=1;
			table [4,1]=2;
			table [4,4]=3;
			table [4,5]=3;
			table [5,2]=1;
			table [5,4]=3;
			table [5,5]=3;
			break;
		case 26:
			SetUpPlayerPosition (2,1);
			SetUpLevelDimensions (7,7);
			table [1,2]=2;
			table [1,4]=2;
			table [2,3]=2;
			table [2,5]=1;
			table [3,2]=2;
			table [3,3]=2;
			table [3,4]=1;
			table [3,5]=3;
			table [4,2]=1;
			table [4,4]=3;
			table [4,5]=3;
			table [5,4]=3;
			table [5,5]=3;
			table [6,5]=1;
			break;
		case 27:
			SetUpPlayerPosition (2,3);
			SetUpLevelDimensions (6,6);
			table [1,0]=1;
			table [1,2]=2;
			table [1,3]=2;
			table [1,4]=1;
			table [2,2]=2;
			table [3,1]=1;
			table [3,2]=2;
			table [3,3]=1;
			table [3,5]=1;
			table [4,4]=3;
			table [4,5]=3;
			table [5,2]=1;
			table [5,4]=3;
			table [5,5]=3;
			break;
		case 28:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (7,7);
			table [1,3]=2;
			table [1,4]=2;
			table [1,5]=2;
			table [1,6]=1;
			table [2,4]=2;
			table [3,3]=1;
			table [3,5]=1;
			table [3,6]=3;
			table [4,2]=1;
			table [4,3]=3;
			table [4,5]=3;
			table [5,2]=1;
			table [5,3]=3;
			table [6,6]=1;
			break;
		case 29:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,3]=1;
			table [0,6]=1;
			table [1,0]=1;
			table [1,2]=2;
			table [2,2]=1;
			table [2,3]=1;
			table [2,6]=1;
			table [3,5]=1;
			table [3,6]=1;
			table [4,4]=1;
			table [4,5]=1;
			table [4,6]=3;
			table [5,1]=1;
			table [6,4]=1;
			break;
		case 30:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,3]=1;
			table [0,4]=3;
			table [0,5]=3;
			table [0,6]=3;
			table [1,2]=2;
			table [1,3]=2;
			table [1,4]=3;
			table [1,5]=3;
			table [1,6]=3;
			table [2,3]=1;
			table [2,4]=3;
			table [2,5]=2;
			table [2,6]=3;
			table [3,2]=2;
			table [3,3]=1;
			table [3,4]=2;
			table [3,5]=1;
			table [3,6]=1;
			table [4,3]=2;
			table [4,5]=2;
			table [5,4]=2;
			break;
		case 31:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,1]=2;
			table [1,3]=2;
			table [2,2]=2;
			table [2,3]=2;
			table [3,0]=1;
			table [3,1]=2;
			table [3,2]=1;
			table [3,6]=1;
			table [4,0]=3;
			table [4,2]=3;
			table [4,3]=1;
			table [4,5]=1;
			table [4,6]=3;
			table [6,1]=3;
			table [6,2]=3;
			table [6,4]=1;
			break;
		case 32:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,1]=2;
			table [1,2]=1;
			table [1,3]=1;
			table [1,4]=1;
			table [1,5]=1;
			table [2,2]=1;
			table [2,6]=1;
			table [3,1]=2;
			table [3,2]=1;
			table [3,3]=3;
			table [3,4]=3;
			table [3,6]=1;
			table [4,3]=1;
			table [4,5]=3;
			table [5,1]=2;
			table [5,3]=2;
			table [6,2]=1;
			table [6,5]=3;
			break;
		case 33:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=1;
			table [1,2]=2;
			table [0,5]=1;
			table [2,1]=2;
			table [2,2]=2;
			table [2,3]=2;
			table [3,3]=1;
			table [3,4]=1;
			table [3,6]=1;
			table [4,0]=1;
			table [4,4]=1;
			table [4,5]=3;
			table [5,2]=2;
			table [5,3]=2;
			table [5,5]=3;
			table [5,6]=3;
			table [6,3]=1;
			table [6,4]=3;
			table [6,5]=3;
			table [6,6]=3;
			break;
		case 34:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (6,6);
			table [0,2]=1;
			table [2,2]=2;
			table [2,4]=1;
			table [2,5]=1;
			table [3,1]=1;
			table [3,2]=2;
			table [3,3]=1;
			table [5,2]=1;
			table [5,3]=3;
			table [5,5]=3;
			break;
		case 35:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,1]=1;
			table [1,0]=3;
			table [1,2]=2;
			table [1,4]=1;
			table [1,5]=3;
			table [2,1]=2;
			table [2,2]=2;
			table [2,3]=2;
			table [3,2]=2;
			table [3,4]=1;
			table [3,5]=3;
			table [4,4]=1;
			table [4,6]=1;
			table [5,0]=3;
			table [5,1]=1;
			table [5,5]=3;
			table [6,4]=1;
			break;
		case 36:
			SetUpPlayerPosition (3,0);
			SetUpLevelDimensions (7,7);
			table [1,0]=1;
			table [2,4]=1;
			table [3,3]=1;
			table [3,4]=3;
			table [4,2]=2;
			table [4,4]=1;
			table [5,0]=1;
			table [5,1]=2;
			table [5,2]=2;
			table [6,0]=3;
			table [6,5]=1;
			table [6,6]=3;
			break;
		case 37:
			SetUpPlayerPosition (3,0);
			SetUpLevelDimensions (7,7);
			table [0,0]=1;
			table [0,2]=3;
			table [0,3]=2;
			table [0,5]=1;
			table [1,3]=2;
			table [1,5]=1;
			table [2,3]=1;
			table [2,5]=2;
			table [3,4]=3;
			table [3,5]=1;
			table [4,4]=1;
			table [4,5]=3;
			table [6,4]=1;
			break;
		case 38:
			SetUpPlayerPosition (3,0);
			SetUpLevelDimensions (7,7);
			table [1,1]=1;
			table [1,3]=1;
			table [2,1]=1;
			table [3,3]=2;
			table [3,4]=2;
			table [4,0]=3;
			table [4,1]=1;
			table [4,4]=1;
			table [4,5]=1;
			table [4,6]=1;
			table [5,0]=1;
			table [5,3]=1;
			table [6,0]=3;
			break;
		case 39:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,2]=2;
			table [1,6]=1;
			table [2,1]=2;
			table [2,2]=2;
			table [2,3]=1;
			table [3,3]=1;
			table [3,5]=1;
			table [3,6]=1;
			table [4,1]=2;
			table [4,2]=1;
			table [4,6]=3;
			table [5,2]=1;
			table [5,6]=1;
			table [6,3]=1;
			table [6,4]=3;
			table [6,5]=3;
			table [6,6]=3;
			break;
		case 40:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=1;
			table [0,4]=3;
			table [1,1]=2;
			table [1,2]=1;
			table [2,2]=1;
			table [2,3]=3;
			table [2,5]=3;
			table [2,6]=1;
			table [3,1]=2;
			table [3,3]=1;
			table [3,5]=1;
			table [3,6]=3;
			table [4,1]=2;
			table [4,5]=1;
			table [5,1]=2;
			table [5,2]=1;
			table [6,2]=1;
			break;
		case 41:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,3]=1;
			table [0,4]=3;
			table [1,0]=3;
			table [1,3]=1;
			table [2,2]=1;
			table [2,5]=3;
			table [2,6]=1;
			table [3,1]=2;
			table [3,2]=2;
			table [3,3]=2;
			table [3,5]=1;
			table [4,2]=1;
			table [5,1]=1;
			table [5,2]=1;
			break;
		case 42:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=1;
			table [0,4]=3;
			table [0,5]=3;
			table [1,1]=1;
			table [1,4]=3;
			table [1,5]=3;
			table [2,5]=1;
			table [3,1]=1;
			table [3,4]=1;
			table [4,1]=2;
			table [4,2]=2;
			table [4,3]=1;
			table [4,4]=1;
			table [5,2]=2;
			table [5,4]=2;
			break;
		case 43:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=1;
			table [0,3]=3;
			table [1,2]=1;
			table [1,3]=1;
			table [1,5]=1;
			table [1,6]=3;
			table [2,1]=2;
			table [2,2]=2;
			table [3,2]=1;
			table [4,1]=2;
			table [4,3]=1;
			table [5,1]=2;
			table [5,4]=1;
			table [5,5]=3;
			table [6,5]=1;
			table [6,6]=3;
			break;
		case 44:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=1;
			table [1,2]=2;
			table [1,4]=1;
			table [2,1]=2;
			table [2,2]=2;
			table [2,3]=2;
			table [3,2]=2;
			table [3,3]=3;
			table [3,4]=1;
			table [4,1]=1;
			table [4,3]=1;
			table [4,4]=3;
			table [4,5]=3;
			table [5,0]=1;
			table [5,4]=3;
			table [5,5]=1;
			table [6,0]=3;
			table [6,6]=1;
			break;
		case 45:
			SetUpPlayerPosition (3,3);
			SetUpLevelDimensions (7,7);
			table [1,1]=2;
			table [1,3]=1;
			table [1,4]=2;
			table [1,6]=3;
			table [2,2]=1;
			table [2,4]=2;
			table [2,6]=1;
			table [3,4]=1;
			table [3,5]=3;
			table [4,0]=1;
			table [4,2]=1;
			table [4,3]=1;
			table [4,4]=3;
			table [4,5]=1;
			table [5,5]=1;
			break;
		case 46:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,5]=1;
			table [2,1]=2;
			table [2,3]=1;
			table [2,5]=1;
			table [3,1]=1;
			table [3,3]=1;
			table [3,5]=1;
			table [3,6]=3;
			table [4,0]=1;
			table [4,5]=1;
			table [5,2]=1;
			table [6,3]=1;
			break;
		case 47:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=1;
			table [0,5]=3;
			table [0,6]=3;
			table [1,1]=2;
			table [1,3]=2;
			table [1,4]=1;
			table [1,6]=1;
			table [2,2]=2;
			table [2,4]=1;
			table [3,1]=2;
			table [3,3]=2;
			table [3,4]=1;
			table [4,2]=1;
			table [5,6]=3;
			table [6,0]=3;
			table [6,1]=1;
			table [6,5]=1;
			table [6,6]=3;
			break;
		case 48:
			SetUpPlayerPosition (3,0);
			SetUpLevelDimensions (7,7);
			table [0,0]=3;
			table [0,4]=1;
			table [0,6]=3;
			table [1,2]=1;
			table [2,1]=1;
			table [2,3]=2;
			table [2,5]=1;
			table [3,2]=2;
			table [3,4]=2;
			table [4,1]=1;
			table [4,3]=2;
			table [4,5]=1;
			table [5,2]=1;
			table [6,0]=3;
			table [6,4]=1;
			table [6,6]=3;
			break;
		case 49:
			SetUpPlayerPosition (3,0);
			SetUpLevelDimensions (7,7);
			table [0,5]=1;
			table [0,6]=3;
			table [1,2]=2;
			table [1,4]=1;
			table [1,5]=3;
			table [2,1]=2;
			table [2,3]=1;
			table [2,4]=3;
			table [3,2]=2;
			table [3,3]=2;
			table [4,1]=2;
			table [4,3]=1;
			table [4,4]=3;
			table [5,2]=2;
			table [5,4]=1;
			table [5,5]=3;
			table [6,5]=1;
			table [6,6]=3;
			break;
		case 50:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,4]=1;
			table [0,5]=3;
			table [1,1]=1;
			table [1,3]=1;
			table [1,5]=3;
			table [2,1]=2;
			table [2,2]=2;
			table [2,3]=1;
			table [2,4]=3;
			table [3,4]=2;
			table [3,5]=2;
			table [3,6]=1;
			table [4,2]=1;
			table [4,3]=2;
			table [4,4]=1;
			table [5,1]=2;
			table [5,5]=1;
			table [6,1]=1;
			table [6,4]=3;
			table [6,5]=3;
			table [6,6]=3;
			break;
		case 51:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,1]=2;
			table [1,2]=2;
			table [1,4]=2;
			table [1,5]=2;
			table [2,1]=2;
			table [2,3]=2;
			table [2,4]=2;
			table [3,4]=1;
			table [3,5]=2;
			table [4,0]=1;
			table [4,1]=1;
			table [4,2]=1;
			table [4,3]=1;
			table [4,6]=1;
			table [5,0]=3;
			table [5,1]=3;
			table [5,2]=3;
			table [5,3]=3;
			table [6,0]=3;
			table [6,1]=3;
			table [6,2]=3;
			table [6,3]=3;
			break;
		case 52:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=3;
			table [0,3]=1;
			table [0,4]=3;
			table [1,3]=1;
			table [2,0]=3;
			table [2,2]=1;
			table [2,3]=3;
			table [2,4]=1;
			table [2,6]=3;
			table [3,0]=1;
			table [3,2]=2;
			table [3,4]=2;
			table [3,6]=1;
			table [4,3]=2;
			table [4,4]=1;
			table [5,1]=1;
			// This second write to table[5,1] replaces the 1 set above, so the cell starts as a
			// box with ground under it.
			table [5,1]=2;
			table [5,3]=2;
			table [5,5]=1;
			break;
		case 53:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,1]=1;
			table [0,2]=3;
			table [0,3]=3;
			table [0,4]=3;
			table [1,2]=1;
			table [1,3]=3;
			table [1,4]=3;
			table [2,2]=1;
			table [2,3]=1;
			table [3,6]=1;
			table [3,1]=2;
			table [3,4]=1;
			table [4,1]=2;
			table [4,2]=2;
			table [4,4]=2;
			table [5,2]=2;
			table [6,2]=1;
			break;
		case 54:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (7,7);
			table [0,0]=3;
			table [0,4]=1;
			table [1,2]=2;
			table [1,4]=2;
			table [1,6]=1;
			table [2,0]=1;
			table [2,2]=1;
			table [2,4]=1;
			table [3,0]=1;
			table [3,2]=2;
			table [3,3]=2;
			table [3,4]=1;
			table [4,2]=1;
			table [4,4]=2;
			table [5,0]=3;
			table [5,4]=1;
			table [6,0]=3;
			table [6,1]=1;
			table [6,2]=3;
			table [6,6]=3;
			break;
		case 55:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,4]=1;
			table [1,3]=2;
			table [1,5]=1;
			table [2,0]=3;
			table [2,1]=1;
			table [2,4]=2;
			table [2,6]=1;
			table [3,0]=1;
			table [3,1]=3;
			table [3,3]=2;
			table [3,5]=2;
			table [4,0]=3;
			table [4,1]=1;
			table [4,4]=1;
			table [5,5]=1;
			table [6,3]=2;
			table [6,5]=3;
			table [6,6]=3;
			break;
		case 56:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,3]=2;
			table [1,4]=2;
			table [1,6]=1;
			table [2,2]=1;
			table [2,4]=2;
			table [3,4]=1;
			table [3,5]=1;
			table [4,3]=1;
			table [4,4]=3;
			table [5,0]=1;
			table [6,3]=1;
			table [6,4]=3;
			table [6,5]=3;
			break;
		case 57:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,6]=1;
			table [1,1]=2;
			table [1,3]=2;
			table [1,5]=1;
			table [2,2]=2;
			table [2,4]=1;
			table [3,1]=2;
			table [3,3]=2;
			table [3,5]=3;
			table [4,2]=1;
			table [4,5]=3;
			table [5,1]=1;
			table [5,3]=3;
			table [5,4]=3;
			table [5,5]=3;
			table [6,0]=1;
			break;
		case 58:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,3]=2;
			table [1,5]=2;
			table [2,0]=1;
			table [2,1]=1;
			table [2,2]=1;
			table [2,3]=1;
			table [2,5]=2;
			table [3,3]=3;
			table [3,4]=1;
			table [4,1]=1;
			table [4,4]=1;
			table [6,0]=3;
			table [6,3]=1;
			table [6,4]=3;
			break;
		case 59:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,1]=2;
			table [1,2]=2;
			table [1,4]=2;
			table [1,5]=2;
			table [2,3]=1;
			table [3,2]=1;
			table [3,3]=3;
			table [3,4]=1;
			table [3,5]=2;
			table [4,2]=1;
			table [4,3]=3;
			table [4,4]=3;
			table [5,2]=1;
			table [5,3]=3;
			table [5,4]=3;
			break;
		case 60:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,2]=1;
			table [1,5]=3;
			table [2,5]=1;
			table [3,0]=2;
			table [3,1]=1;
			table [3,2]=1;
			table [4,1]=3;
			table [4,2]=1;
			table [5,2]=2;
			table [5,3]=2;
			table [5,4]=1;
			table [6,0]=3;
			table [6,2]=1;
			break;
		case 61:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (7,7);
			table [0,0]=3;
			table [0,2]=1;
			table [1,3]=1;
			table [2,1]=1;
			table [2,3]=2;
			table [3,3]=1;
			table [4,4]=1;
			table [5,0]=1;
			table [5,2]=1;
			table [5,4]=2;
			table [6,0]=3;
			table [6,4]=1;
			break;
		case 62:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=1;
			table [0,3]=3;
			table [0,4]=1;
			table [0,5]=3;
			table [1,2]=1;
			table [2,0]=1;
			table [2,1]=2;
			table [2,2]=1;
			table [3,5]=1;
			table [4,3]=1;
			table [5,1]=1;
			table [5,2]=2;
			table [5,4]=1;
			table [6,5]=1;
			break;
		case 63:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,3]=1;
			table [0,4]=1;
			table [2,1]=3;
			table [2,2]=1;
			table [2,3]=2;
			table [2,4]=1;
			table [3,1]=1;
			table [3,2]=1;
			table [3,4]=1;
			table [3,5]=1;
			table [4,1]=2;
			table [4,5]=2;
			table [5,1]=1;
			table [5,4]=3;
			table [5,5]=1;
			table [6,2]=1;
			table [6,3]=3;
			table [6,4]=1;
			break;
		case 64:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,4]=1;
			table [2,2]=1;
			table [2,3]=1;
			table [3,4]=1;
			table [4,2]=1;
			table [4,3]=2;
			table [4,4]=1;
			table [4,5]=3;
			table [6,5]=1;
			break;
		case 65:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,3]=1;
			table [1,3]=1;
			table [2,2]=2;
			table [3,0]=1;
			table [3,1]=1;
			table [3,2]=2;
			table [3,3]=1;
			table [3,4]=1;
			table [3,5]=1;
			table [3,6]=1;
			table [4,1]=1;
			table [4,5]=3;
			table [4,6]=3;
			table [5,1]=2;
			table [6,4]=1;
			table [6,6]=3;
			break;
		case 66:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=1;
			table [0,6]=3;
			table [1,6]=1;
			table [2,2]=2;
			table [2,3]=2;
			table [2,5]=1;
			table [2,6]=3;
			table [3,3]=1;
			table [3,4]=1;
			table [4,2]=1;
			table [5,5]=1;
			break;
		case 67:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,2]=1;
			table [1,3]=1;
			table [1,4]=2;
			table [1,5]=1;
			table [3,2]=1;
			table [3,4]=1;
			table [3,5]=3;
			table [4,4]=1;
			table [5,1]=1;
			table [6,4]=2;
			table [6,5]=3;
			break;
		case 68:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,4]=1;
			table [2,1]=3;
			table [2,2]=1;
			table [2,3]=1;
			table [2,4]=1;
			table [3,1]=3;
			table [3,2]=1;
			table [3,4]=2;
			table [4,5]=2;
			table [4,6]=1;
			table [5,1]=3;
			table [5,3]=1;
			table [5,5]=2;
			break;
		case 69:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,3]=1;
			table [2,1]=2;
			table [2,2]=1;
			table [2,3]=1;
			table [2,4]=3;
			table [2,5]=3;
			table [2,6]=3;
			table [3,1]=2;
			table [3,4]=1;
			table [3,5]=1;
			table [3,6]=3;
			table [4,0]=1;
			table [4,4]=2;
			table [4,6]=1;
			table [5,1]=1;
			table [5,3]=1;
			table [5,5]=2;
			break;
		case 70:
			SetUpPlayerPosition (1,1);
			SetUpLevelDimensions (7,7);
			table [0,0]=1;
			table [0,6]=3;
			table [1,2]=1;
			table [2,5]=1;
			table [3,0]=1;
			table [3,1]=2;
			table [3,2]=1;
			table [3,3]=1;
			table [4,4]=1;
			table [4,5]=1;
			table [4,6]=3;
			table [5,3]=2;
			table [5,6]=1;
			table [6,1]=1;
			table [6,6]=1;
			break;
		case 71:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,2]=1;
			table [1,1]=2;
			table [1,6]=1;
			table [2,1]=1;
			table [2,2]=1;
			table [2,4]=1;
			table [2,5]=1;
			table [2,6]=3;
			table [3,2]=1;
			table [3,6]=3;
			table [4,0]=1;
			table [4,1]=2;
			table [4,2]=1;
			table [4,5]=1;
			table [6,3]=1;
			break;
		case 72:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,4]=1;
			table [0,5]=3;
			table [1,2]=2;
			table [1,4]=1;
			table [1,5]=3;
			table [2,0]=1;
			table [2,1]=1;
			table [2,3]=1;
			table [3,1]=1;
			table [3,2]=2;
			table [5,2]=1;
			table [5,4]=1;
			table [6,5]=1;
			break;
		case 73:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [0,1]=3;
			table [0,2]=1;
			table [1,0]=1;
			table [1,2]=2;
			table [1,3]=2;
			table [1,4]=2;
			table [2,2]=2;
			table [2,4]=2;
			table [2,5]=1;
			table [3,3]=1;
			table [4,5]=1;
			table [5,0]=3;
			table [5,1]=3;
			table [5,2]=1;
			table [6,0]=3;
			table [6,1]=3;
			table [6,2]=1;
			break;
		case 74:
			SetUpPlayerPosition (3,5);
			SetUpLevelDimensions (7,7);
			table [0,1]=1;
			table [0,4]=1;
			table [1,4]=1;
			table [1,5]=1;
			table [2,1]=2;
			table [2,4]=1;
			table [2,5]=3;
			table [3,0]=1;
			table [3,2]=1;
			table [3,3]=1;
			table [3,4]=3;
			table [4,3]=1;
			table [4,4]=1;
			table [5,3]=2;
			table [6,3]=1;
			break;
		case 75:
			SetUpPlayerPosition (0,0);
			SetUpLevelDimensions (7,7);
			table [1,3]=1;
			table [2,0]=1;
			table [2,2]=1;
			table [2,5]=1;
			table [3,1]=2;
			table [3,3]=2;
			table [3,6]=1;
			table [4,1]=2;
			table [4,2]=1;
			table [5,4]=1;
			table [5,5]=3;
			table [6,3]=1;
			table [6,4]=3;
			table [6,5]=3;
			break;
		}
		// The integer division in levelWidth / 2 drops the half for odd widths, so only even
		// widths need a half-block shift to stay centred. This must run after the switch, because
		// levelWidth is set there, and before MakeMyLevel, which reads padding.
		if (levelWidth % 2 == 0) {
			padding = blockSize / 2;
		} else {
			padding = 0;
		}
		// Passes the start cell, the x amount subtracted from i*blockSize and the y amount added
		// to j*blockSize in instantiateElement, and the cell size, so Move works on the same pitch
		// as the tiles. For a 4 by 4 grid with blockSize 100 and menuBarSize 80, these are 150 and
		// -240.
		player.GetComponent<Move> ().SetPlayerValues (playerX, playerY, levelWidth / 2 * blockSize - padding, -(menuBarSize / 2) - levelHeight / 2 * blockSize, blockSize);
	}

	/// <summary>
	/// Only stores the start cell and does not touch table, so it can run before or after
	/// SetUpLevelDimensions.
	/// </summary>
	private void SetUpPlayerPosition (int playerX, int playerY) {
		this.playerX = playerX;
		this.playerY = playerY;
	}

	/// <summary>
	/// Stores the size and allocates a new table; calling it again discards the previous grid and
	/// its codes.
	/// </summary>
	private void SetUpLevelDimensions (int levelWidth, int levelHeight) {
		this.levelWidth = levelWidth;
		this.levelHeight = levelHeight;
		table = new int [levelWidth, levelHeight];
	}

	/// <summary>
	/// Spawns the level under myCanvas in three steps: a wall ring one cell outside the grid, then
	/// one object per cell chosen by its code, then the draw-order fixes.
	/// </summary>
	private void MakeMyLevel () {
		// Allocated here rather than alongside table, so it exists only once the level is built;
		// GetBox and SetNewBoxPosition index it.
		boxTable = new GameObject [levelWidth, levelHeight];
		// Runs from -1 through levelWidth, so the top and bottom rows reach the corner cells; for
		// width 4 that is 6 iterations and 12 walls.
		for (int i = -1; i < levelWidth+1; i++) {
			instantiateElement (wall, i, -1);
			instantiateElement (wall, i, levelHeight);
		}
		// Left and right columns, from -1 through levelHeight, at x = -1 and x = levelWidth.
		for (int j = -1; j < levelHeight+1; j++) {
			instantiateElement (wall, -1, j);
			instantiateElement (wall, levelWidth, j);
		}
		for (int i = 0; i < levelWidth; i++) {
			for (int j = 0; j < levelHeight; j++) {
				// Codes outside 0..3 match no case, and the cell gets no object.
				switch (table [i, j]) {
				case 0:
					instantiateElement (ground, i, j);
					break;
				case 1:
					instantiateElement (wall, i, j);
					break;
				// Ground is spawned under the box, so the cell has a floor object of its own,
				// separate from the box recorded in boxTable.
				case 2:
					instantiateElement (ground, i, j);
					boxTable[i,j] = instantiateElement (box, i, j);
					// instantiateElement put the box first among siblings, behind the tiles
					// already made; moving it last draws it above them. Tiles spawned later go to
					// the front of the list, so boxes stay above them too.
					boxTable[i,j].transform.SetAsLastSibling();
					break;
				// Target cells get the symbol prefab instead of ground.
				case 3:
					instantiateElement (symbol, i, j);
					break;
				}
			}
		}
		// Sent to the back so every tile draws over it; this reorders only among the background's
		// siblings under its own parent.
		background.transform.SetAsFirstSibling ();
		// Moved last only after all spawning is done, so the player draws above the boxes.
		player.transform.SetAsLastSibling ();
	}

	/// <summary>
	/// Spawns a copy of prefab e at grid cell (i, j), parents it to myCanvas and returns it. The
	/// border calls pass -1, levelWidth and levelHeight, which are valid here because only table
	/// has bounds.
	/// </summary>
	private GameObject instantiateElement (GameObject e, int i, int j) {
		// Cell (i, j) is placed at i*blockSize - (levelWidth/2)*blockSize + padding across and
		// j*blockSize - (levelHeight/2)*blockSize - menuBarSize/2 up. With blockSize 100 and width
		// 6, padding is 50, so columns 0..5 land at -250..250. With width 5, padding is 0, so
		// columns 0..4 land at -200..200. Either way the grid sits centred on x.
		GameObject element = Instantiate(e, new Vector3(i * blockSize - levelWidth / 2 * blockSize + padding, j * blockSize - levelHeight / 2 * blockSize - menuBarSize / 2, 1f), Quaternion.identity) as GameObject;
		// With worldPositionStays false, the position given to Instantiate becomes the local
		// position, so coordinates are measured from the canvas origin and not from world space.
		element.transform.SetParent(myCanvas.transform, false);
		// Each new element goes to the front of the child list and draws behind everything spawned
		// before it; MakeMyLevel lifts boxes and the player afterwards.
		element.transform.SetAsFirstSibling ();
		return element;
	}

	/// <summary>
	/// Writes a code with no range check, so x or y outside the grid throws
	/// IndexOutOfRangeException. Only the code changes; no object is created or removed.
	/// </summary>
	public void SetBlockValue (int x, int y, int value){
		table [x, y] = value;
	}

	/// <summary>
	/// Treats every cell outside the grid as wall (1), which matches the border ring MakeMyLevel
	/// draws. For a 4-wide grid, GetBlockValue(4, 0) and GetBlockValue(-1, 2) both return 1.
	/// </summary>
	public int GetBlockValue (int x, int y){
		if( x < 0 || x >= levelWidth || y < 0 || y >= levelHeight )
			return 1;

		return table [x, y];
	}

	/// <summary>
	/// Moves the box reference from the old cell to the new one and clears the old slot; any
	/// reference already at the new cell is overwritten. It moves no transform and leaves table
	/// unchanged.
	/// </summary>
	public void SetNewBoxPosition (int oldx, int oldy, int newx, int newy){
		boxTable [newx, newy] = boxTable [oldx,oldy];
		boxTable [oldx, oldy] = null;
	}

	/// <summary>
	/// Returns null for a cell with no box. Unlike GetBlockValue, it does no bounds check.
	/// </summary>
	public GameObject GetBox (int x, int y){
		return boxTable [x,y];
	}

	/// <summary>
	/// The level counts as won only when no cell still holds code 3, so target cells have to be
	/// rewritten through SetBlockValue as they are covered. This method does not change
	/// CurrentLevel.
	/// </summary>
	public void WinTest () {
		bool win = true;

		for (int i = 0; i < levelWidth; i++) {
			for (int j = 0; j < levelHeight; j++) {
				if (table [i, j] == 3) {
					win = false;
				}
			}
		}

		if(win) {
			// Level 75 is the last one with a case. Finishing level 74 checks 75 <= 75 and loads
			// Win, while finishing 75 checks 76 and loads GameCleared.
			if (PlayerPrefs.GetInt ("CurrentLevel") + 1 <= 75) {
				Application.LoadLevel ("Win");
			} else {
				Application.LoadLevel ("GameCleared");
			}
		}
	}

	/// <summary>
	/// Loads the scene named Level and leaves the CurrentLevel pref unchanged.
	/// </summary>
	private void RestartGame () {
		Application.LoadLevel ("Level");
	}

	/// <summary>
	/// Loads the scene named Menu without touching any pref.
	/// </summary>
	private void MainMenu () {
		Application.LoadLevel ("Menu");
	}
}
