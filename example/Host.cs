// The host's part, which the Unity engine plays on a phone: builds each scene from the scripts,
// feeds touches and button presses, and prints what the screen shows. No art: blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands. Start registers a builder for each scene name and loads
/// "Menu"; each Run turns one command into touches or a direct method call, lets the game settle
/// over idle frames and returns the screen as text. The static board is set by the Level builder
/// and read by Screen, so a board is drawn only after Level has been built.
/// </summary>
public static class Host
{
    /// <summary>
    /// Frames run after every command, so a pending LoadLevel and the new scene's Awake, Start and
    /// first Updates all happen before the screen is read.
    /// </summary>
    private const int idleFrames = 20;
    /// <summary>
    /// Maps a tile's GameObject name to its character on the board; Screen looks names up here, so
    /// a visible board child with any other name throws KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<string, char> blocks = new Dictionary<string, char>
    {
        ["wall"] = '#', ["ground"] = ' ', ["box"] = '$', ["symbol"] = '.', ["player"] = '@'
    };
    private static GameObject board;

    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    /// <summary>Registers the scenes and loads "Menu"; returns the screen.</summary>
    public static string Start()
    {
        Engine.Register("Menu", () => new GameObject("menu").AddComponent<Menu>());
        Engine.Register("ChooseLevel", ChooseLevel);
        // HowToPlay is built from the same GameCleared behaviour as the GameCleared scene.
        Engine.Register("HowToPlay", () => new GameObject("howToPlay").AddComponent<GameCleared>());
        Engine.Register("Level", Level);
        Engine.Register("Win", () =>
        {
            GameObject win = new GameObject("win");
            win.AddComponent<NextLevel>();
            win.AddComponent<AdvertisementTest>();
        });
        Engine.Register("GameCleared", () => new GameObject("gameCleared").AddComponent<GameCleared>());
        // LoadLevel only marks the scene as pending; the Idle frames that follow build it and run
        // its first frames.
        Application.LoadLevel("Menu");
        return Idle();
    }

    /// <summary>Carries out one command line; returns the screen, or a line saying what is wrong.</summary>
    public static string Run(string line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless, so "swipe  left" still splits into
        // two words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The touch point. A swipe ends 200 units from it: "swipe up" begins at (540, 960) and
        // ends at (540, 1160).
        Vector2 middle = new Vector2(540, 960);
        Dictionary<string, Vector2> ways = new Dictionary<string, Vector2>
        {
            ["left"] = new Vector2(-200, 0), ["right"] = new Vector2(200, 0), ["up"] = new Vector2(0, 200), ["down"] = new Vector2(0, -200)
        };
        if (words.Length == 1 && words[0] == "touch")
        {
            Frame(new Touch { phase = TouchPhase.Began, position = middle });
        }
        else if (words.Length == 2 && words[0] == "swipe" && ways.TryGetValue(words[1], out Vector2 way))
        {
            // A swipe takes two frames, a Began touch and then an Ended touch, so the game sees
            // the movement as the difference between the two positions.
            Frame(new Touch { phase = TouchPhase.Began, position = middle });
            Frame(new Touch { phase = TouchPhase.Ended, position = new Vector2(middle.x + way.x, middle.y + way.y) });
        }
        else if ((words.Length == 2 || words.Length == 3) && words[0] == "click")
        {
            // The count is 1-based and picks among behaviours that have a method of that name; a
            // missing or unparsable count means 1. For example, "click StartLevel 2" calls the
            // second match, and "click StartLevel x" calls the first.
            int n = words.Length == 3 && int.TryParse(words[2], out int given) ? given : 1;
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // Matches follow scene order and then component order, and any parameterless instance
            // method of that name counts, whatever its visibility.
            var buttons = Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>())
                .Select(b => (behaviour: b, method: b.GetType().GetMethod(words[1], flags, Type.EmptyTypes)))
                .Where(b => b.method != null).ToList();
            // A zero, negative or too large count returns a message and runs no frames.
            if (n < 1 || n > buttons.Count)
                return "no button " + words[1] + " " + n + " in " + Application.loadedLevelName;
            // The method is called outside any frame; effects such as a LoadLevel appear only
            // after the idle frames.
            buttons[n - 1].method.Invoke(buttons[n - 1].behaviour, null);
        }
        else
        {
            return "not a command: " + line;
        }
        return Idle();
    }

    private static string Idle()
    {
        for (int i = 0; i < idleFrames; i++)
            Frame();
        return Screen();
    }

    /// <summary>
    /// Touches stay in Input.touches until the next Frame call replaces them. Idle passes an empty
    /// array, so a command's touches last exactly one frame.
    /// </summary>
    private static void Frame(params Touch[] touches)
    {
        Input.touches = touches;
        Engine.Frame();
    }

    /// <summary>The scene's name, its active texts, and on the Level scene the board, top row first.</summary>
    private static string Screen()
    {
        List<string> lines = new List<string> { Application.loadedLevelName };
        // Texts of active objects, in scene order and joined by spaces; for example, the
        // ChooseLevel scene with one unlocked level gives "1".
        string texts = string.Join(" ", Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.text));
        if (texts != "")
            lines.Add(texts);
        if (Application.loadedLevelName == "Level")
        {
            // Only active children of the board count. Min and Max throw on an empty list, so the
            // Level scene needs at least one active tile.
            List<RectTransform> tiles = Enumerable.Range(0, board.transform.childCount)
                .Select(i => (RectTransform)board.transform.GetChild(i)).Where(t => t.gameObject.activeSelf).ToList();
            float left = tiles.Min(t => t.anchoredPosition.x), top = tiles.Max(t => t.anchoredPosition.y);
            // Positions become grid cells 100 units apart, with rows counted down from the highest
            // tile: a tile at x = left + 300 and y = top - 200 lands in column 3, row 2. Rounding
            // absorbs small float drift.
            int Column(RectTransform t) => (int)Math.Round((t.anchoredPosition.x - left) / 100);
            int Row(RectTransform t) => (int)Math.Round((top - t.anchoredPosition.y) / 100);
            // Cells that no tile covers stay as spaces.
            char[][] rows = Enumerable.Range(0, tiles.Max(Row) + 1).Select(_ => new string(' ', tiles.Max(Column) + 1).ToCharArray()).ToArray();
            // Children are visited in draw order, so a later tile in the same cell overwrites an
            // earlier one, and the one drawn last is shown.
            foreach (RectTransform tile in tiles)
                rows[Row(tile)][Column(tile)] = blocks[tile.gameObject.name];
            lines.AddRange(rows.Select(r => new string(r)));
        }
        return string.Join("\n", lines);
    }

    /// <summary>A block of 100 by 100 units, as a prefab or in the scene.</summary>
    private static GameObject Block(GameObject block)
    {
        // Every GameObject here is constructed with a RectTransform, so this lookup finds one. The
        // 100-unit size matches the spacing Screen uses for a cell.
        block.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        return block;
    }

    private static GameObject Label(string name, string text)
    {
        GameObject label = new GameObject(name);
        label.AddComponent<Text>().text = text;
        return label;
    }

    private static void ChooseLevel()
    {
        // Engine.Prefab keeps the box out of the scene, so it is neither updated nor drawn by
        // Screen unless it is cloned into the scene.
        GameObject levelBox = Engine.Prefab("levelBox");
        levelBox.tag = "levelBox";
        LevelSelect select = levelBox.AddComponent<LevelSelect>();
        select.levelText = levelBox.AddComponent<Text>();
        LevelsList list = new GameObject("levelsList").AddComponent<LevelsList>();
        list.levelBox = levelBox;
        list.myCanvas = new GameObject("canvas");
        list.prevPageArrow = Label("prevPageArrow", "<");
        list.nextPageArrow = Label("nextPageArrow", ">");
    }

    private static void Level()
    {
        // Kept in the static field so Screen can read the tiles placed under it.
        board = new GameObject("canvas");
        GameObject player = new GameObject("player") { tag = "Player" };
        player.AddComponent<Move>();
        // Parenting the player under the board lets Screen draw it with the tiles.
        player.transform.SetParent(board.transform, false);
        LevelMaker maker = new GameObject("levelMaker") { tag = "levelManager" }.AddComponent<LevelMaker>();
        maker.myCanvas = board;
        maker.ground = Block(Engine.Prefab("ground"));
        maker.wall = Block(Engine.Prefab("wall"));
        maker.box = Block(Engine.Prefab("box"));
        maker.symbol = Block(Engine.Prefab("symbol"));
        maker.menuBar = Block(new GameObject("menuBar"));
        maker.background = new GameObject("background");
        maker.levelText = Label("levelText", "").GetComponent<Text>();
    }
}
