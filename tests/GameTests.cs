/*
 * Plays the game through Host as a player would and checks the text screens and the saved
 * progress. Play first wipes PlayerPrefs, then seeds MaxLevel, starts the host at the menu and
 * runs the commands. The engine and the prefs file are static and persist, so a test can continue
 * a game with Host.Run after Play returns. Swipes turns a list of directions into commands, and
 * Board strips the first two lines of a screen.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each test plays the game as the example does, from the menu, and reads the screen.</summary>
public class GameTests
{
    /// <summary>
    /// Swipe directions that win level 1, as the Win test confirms.
    /// </summary>
    const string LevelOne = "right up right left up";
    const string LevelSeventyFive = "up up up up right right right right down right down down down left left up left left left up up up right right down right left up left left down down right down right right up up left up right down down down down right right up up up left up left up right right up right down left left down down right down down down left left up up up left up right down right up left up right right left down down right down down left down left up up up left up right down right up left up right";

    /// <summary>Starts at the menu, with the given progress saved, and runs the commands; returns the last screen.</summary>
    static string Play(int maxLevel, params string[] commands)
    {
        // Wiping first stops progress from leaking between tests. A maxLevel of 0 leaves the key
        // unset, and GetInt reads an unset key as 0.
        PlayerPrefs.DeleteAll();
        if (maxLevel > 0)
            PlayerPrefs.SetInt("MaxLevel", maxLevel);
        string screen = Host.Start();
        foreach (string command in commands)
            screen = Host.Run(command);
        return screen;
    }

    static string[] Swipes(string ways) => ways.Split(' ').Select(way => "swipe " + way).ToArray();

    /// <summary>
    /// Drops the scene name and the text line: "Level\nLevel: 1\n######..." leaves the rows from
    /// "######" down.
    /// </summary>
    static string Board(string screen) => string.Join("\n", screen.Split('\n').Skip(2));

    [Fact]
    public void NewGameStartsLevelOne()
    {
        Assert.StartsWith("Level\nLevel: 1\n", Play(5, "click NewGame"));
    }

    [Fact]
    public void PlayResumesAtTheHighestUnlockedLevelFromAFreshStart()
    {
        Assert.Equal("ChooseLevel\n1", Play(0, "click ChooseLevel"));
        // Winning level 1 and touching through Win saves progress, so Play afterwards starts at
        // level 2 and two levels are listed.
        Play(0, Swipes(LevelOne).Prepend("click NewGame").Append("touch").Append("click MainMenu").ToArray());
        Assert.StartsWith("Level\nLevel: 2\n", Host.Run("click Play"));
        Host.Run("click MainMenu");
        Assert.Equal("ChooseLevel\n1 2", Host.Run("click ChooseLevel"));
    }

    [Fact]
    public void ChooseLevelPagesThirtyUnlockedLevelsInRowsOfFive()
    {
        string numbers = string.Join(" ", Enumerable.Range(1, 30));
        Assert.Equal("ChooseLevel\n> " + numbers, Play(40, "click ChooseLevel"));
        GameObject[] boxes = GameObject.FindGameObjectsWithTag("levelBox");
        // Boxes come back in scene order. The fifth box sits at x 300 and the sixth at x -300 one
        // row lower, so a row holds five boxes 150 units apart and rows are 150 units apart.
        Assert.Equal(new Vector2(300, 375), boxes[4].GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(-300, 225), boxes[5].GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal("ChooseLevel\n< 31 32 33 34 35 36 37 38 39 40", Host.Run("click NextPage"));
        Assert.Equal("ChooseLevel\n> " + numbers, Host.Run("click PrevPage"));
        Assert.Equal("Menu", Host.Run("click GoBack"));
    }

    [Fact]
    public void ALevelBoxStartsItsLevel()
    {
        Assert.StartsWith("Level\nLevel: 32\n", Play(40, "click ChooseLevel", "click NextPage", "click StartLevel 2"));
    }

    [Fact]
    public void HowToPlayLeadsBackToTheMenuOnATouch()
    {
        Assert.Equal("HowToPlay", Play(1, "click HowToPlay"));
        Assert.Equal("Menu", Host.Run("touch"));
    }

    [Fact]
    public void ALevelIsLaidOutAsItsCaseSays()
    {
        Assert.Equal(
            "#########\n" +
            "#  ##   #\n" +
            "# #  . .#\n" +
            "# # .   #\n" +
            "# # .#$ #\n" +
            "# ###  ##\n" +
            "# $ $ $ #\n" +
            "#@      #\n" +
            "#########", Board(Play(32, "click Play")));
    }

    [Fact]
    public void AWallStopsThePlayerAndABoxMovesOnlyIntoAFreeCell()
    {
        // Level 1: the edge and a wall stop the player, a box goes onto a target, then stays against the edge.
        Assert.Equal(
            "######\n" +
            "##.# #\n" +
            "##$###\n" +
            "#  @$#\n" +
            "#  ###\n" +
            "######", Board(Play(1, Swipes("left right right up right right").Prepend("click NewGame").ToArray())));
        // The last swipe, to the right, faces the player right again.
        Assert.Equal(Quaternion.identity, GameObject.FindGameObjectWithTag("Player").GetComponent<RectTransform>().rotation);
        // Level 5: a box against another box stays.
        Assert.Equal(
            "#######\n" +
            "#.    #\n" +
            "###$# #\n" +
            "## $  #\n" +
            "#  $# #\n" +
            "# .@ .#\n" +
            "#######", Board(Play(5, Swipes("right right up").Prepend("click Play").ToArray())));
    }

    [Fact]
    public void WinningALevelLeadsToWinAndATouchToTheNextLevel()
    {
        Assert.Equal("Win", Play(1, Swipes(LevelOne).Prepend("click NewGame").ToArray()));
        Assert.StartsWith("Level\nLevel: 2\n", Host.Run("touch"));
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
        // A replayed level moves CurrentLevel alone.
        Play(5, Swipes(LevelOne).Prepend("click NewGame").ToArray());
        Assert.StartsWith("Level\nLevel: 2\n", Host.Run("touch"));
        // Replaying level 1 with MaxLevel at 5 leaves MaxLevel at 5; only the current level moves.
        Assert.Equal(5, PlayerPrefs.GetInt("MaxLevel"));
    }

    [Fact]
    public void WinningTheLastLevelClearsTheGameAndATouchLeadsToTheMenu()
    {
        Assert.Equal("GameCleared", Play(75, Swipes(LevelSeventyFive).Prepend("click Play").ToArray()));
        Assert.Equal("Menu", Host.Run("touch"));
    }

    [Fact]
    public void TheLevelButtonsRestartTheLevelAndLeadToTheMenu()
    {
        string start = Play(1, "click NewGame");
        Host.Run("swipe right");
        Assert.Equal(start, Host.Run("click RestartGame"));
        Assert.Equal("Menu", Host.Run("click MainMenu"));
    }

    [Fact]
    public void AnAdShowsOnEveryThirdWinScene()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // The counter is static, so it is reset before counting from zero.
            AdvertisementTest.resetCounter();
            int[] ads = Enumerable.Range(0, 4).Select(_ =>
            {
                Play(1, Swipes(LevelOne).Prepend("click NewGame").ToArray());
                // Output accumulates across the four plays, so the counts are cumulative: an ad on
                // the third win gives 0, 0, 1, 1.
                return output.ToString().Split('\n').Count(line => line.Contains("ad plays"));
            }).ToArray();
            Assert.Equal(new[] { 0, 0, 1, 1 }, ads);
        }
        finally
        {
            // The console is restored even when an assertion fails, so later tests write to the
            // real output.
            Console.SetOut(console);
        }
    }
}
