/*
 * Plays the example stage through scripted key, mouse and step commands, then checks the scene,
 * the objects and the status text that come out. xUnit builds a fresh GameTests for every test, so
 * each test starts with console output captured and Stage01 open. Run sends its commands to
 * Play.Command in order and returns only the last status. Sounds and scene loads are checked in
 * the captured output, while positions, results and advice are checked in the returned status.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// エンジンの代役は1つなので順に走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 例のステージ (Play.Build) をキー入力で遊ぶ
/// 順路: チェックエリア(4, 0) → チェックエリア(4, 6) → ゴミ(8, 6) → ゴール(8, 0)
/// </summary>
public class GameTests
{
    StringWriter output = new StringWriter();  // 音とシーン読込の表示

    public GameTests()
    {
        // This comes before Play.Open, so the messages from loading the first scene are captured
        // too.
        System.Console.SetOut(output);
        // Every test begins in Stage01; the intro tests open their own scene over it.
        Play.Open("Scenes/Stages/Stage01");
    }

    static string Run(params string[] commands)
    {
        // Stays null if no commands are given.
        string status = null;
        foreach (string command in commands)
        {
            // Earlier statuses are dropped, so an assert sees the state after the last command
            // only.
            status = Play.Command(command);
        }
        return status;
    }

    /// <summary>
    /// This is looked up again on every access, so after a scene load it finds the new
    /// StageManager, not a stale one.
    /// </summary>
    static StageManager Manager { get { return GameObject.Find("StageManager").GetComponent<StageManager>(); } }
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    [Theory]
    [InlineData(1, 400, 9.8f, 10f)]
    [InlineData(2, 600, -10f, 2.2f)]
    [InlineData(3, 600, 0f, -1.2f)]
    [InlineData(4, 400, 9.8f, 10f)]
    public void IntroFliesFromItsPoseThenLoadsItsStage(int stage, int end, float x, float z)
    {
        Play.Open("Intro0" + stage);
        Run("-");
        Transform camera = GameObject.Find("Main Camera").transform;
        Assert.True((camera.position - new Vector3(x, 9.25f, z)).magnitude < 0.001f);
        Assert.Equal(Quaternion.Euler(90, 270, 0), camera.rotation);
        // After 1 + (end − 1) = end steps the intro is still showing, e.g. 400 for stage 1; the
        // next step loads the stage.
        Run("- " + (end - 1));
        Assert.Equal("Intro0" + stage, Scene);
        Run("-");
        Assert.Equal("Scenes/Stages/Stage0" + stage, Scene);
    }

    [Fact]
    public void SpaceSkipsTheIntro()
    {
        Play.Open("Intro02");
        Run("space");
        Assert.Equal("Scenes/Stages/Stage02", Scene);
    }

    [Fact]
    public void StageStartsPlayingWithTheResultHidden()
    {
        Run("-");
        Assert.True(Manager.Playing());
        Assert.False(GameObject.Find("ResultCanvas").GetComponent<Canvas>().enabled);
        Assert.True(GameObject.Find("Fairy").GetComponent<Fairy>().Movable);
    }

    [Fact]
    public void FairyMovesWithKeys()
    {
        // Fifty steps of "s" move the first coordinate by 4, so 25 steps move it by 2.
        Assert.Contains("fairy (4.00, 0.00)", Run("s 50"));
        Assert.Contains("fairy (2.00, 0.00)", Run("w 25"));
        Assert.Contains("fairy (2.00, 4.00)", Run("d 50"));
        Assert.Contains("fairy (2.00, 2.00)", Run("a 25"));
        // A diagonal moves both axes by the full 2 in 25 steps, from (2, 2) to (4, 4), not by a
        // shortened amount.
        Assert.Contains("fairy (4.00, 4.00)", Run("down+right 25"));
        Assert.Contains("fairy (2.00, 2.00)", Run("up+left 25"));
    }

    [Fact]
    public void FairyStaysOnceTheStageIsOver()
    {
        Run("-");
        Manager.GameOver();
        Assert.Contains("fairy (0.00, 0.00)", Run("s 10"));
    }

    [Fact]
    public void FlickKeepsTheFairyMovingUntilAShortDrag()
    {
        // This drag is 100 pixels to the right, made with mouse0 held between the two positions.
        Run("mouse 100 100", "mouse0", "mouse 200 100");
        Assert.Contains("fairy (0.00, 0.80)", Run("- 10"));
        Run("mouse0", "mouse 200 200");
        Assert.Contains("fairy (-0.80, 1.68)", Run("- 10"));
        // This 29-pixel drag is the short case, the same length as in ShortFlickDoesNotStartAMove.
        Run("mouse0", "mouse 229 200");
        Assert.Contains("fairy (-1.68, 1.76)", Run("- 10"));
    }

    [Fact]
    public void ShortFlickDoesNotStartAMove()
    {
        Run("mouse 100 100", "mouse0", "mouse 100 71");
        Assert.Contains("fairy (0.00, 0.00)", Run("- 10"));
    }

    [Fact]
    public void DebugKeysMakePhantomAndBringTheTurtle()
    {
        // After "s 25" the fairy is at (2, 0), where the turtle is brought later.
        Assert.Contains("Phantom", Run("s 25", "p 5"));
        Assert.Contains("FairyLayer", Run("-"));
        GameObject.Find("StrayTurtle").transform.position = new Vector3(0, 0.5f, 0);
        Assert.Contains("fairy (2.00, 0.00) FairyLayer turtle (2.00, 0.00)", Run("o"));
        Assert.Equal(0.5f, GameObject.Find("StrayTurtle").transform.position.y);
    }

    [Fact]
    public void TurtleFacesTheWayItMoved()
    {
        Transform turtle = GameObject.Find("StrayTurtle").transform;
        Run("s 25", "o", "-");
        // The expected facing is the direction of travel (+x) turned 180° about Y.
        Quaternion facing = Quaternion.LookRotation(new Vector3(1, 0, 0)) * Quaternion.Euler(0, 180, 0);
        Assert.Equal(facing, turtle.rotation);
        // A 0.005 nudge along z must leave the facing as it was.
        turtle.position += new Vector3(0, 0, 0.005f);
        Run("-");
        Assert.Equal(facing, turtle.rotation);
    }

    [Fact]
    public void ArrowLooksAtTheTurtle()
    {
        Run("s 25", "o", "-");
        Transform arrow = GameObject.Find("Arrow").transform;
        Vector3 turtle = GameObject.Find("StrayTurtle").transform.position;
        // The arrow points at the turtle and is then tilted 90° about X.
        Assert.Equal(Quaternion.LookRotation(turtle - arrow.position) * Quaternion.Euler(90, 0, 0), arrow.rotation);
    }

    [Fact]
    public void AdvisorGivesATipEveryFiveSeconds()
    {
        Assert.Contains("advice: Let's start!!", Run("- 250"));
        // The tip comes on step 250 and is not repeated on step 251.
        Assert.DoesNotContain("Let's start!!", Run("-"));
    }

    [Fact]
    public void AdvisorIsQuietOnceTheStageIsOver()
    {
        Run("-");
        Manager.GameOver();
        Assert.Contains("advice: Let's start!!", Run("- 300"));
    }

    [Fact]
    public void CheckAreaSwapsItsWallsAndGoes()
    {
        Run("-");
        Assert.NotNull(GameObject.Find("RedWall"));
        Assert.Null(GameObject.Find("GreenWall"));
        // "s 50" puts the fairy at the first check area (4, 0), and "o" brings the turtle there.
        Run("s 50", "o", "-");
        Assert.Contains("sound: check", output.ToString());
        Assert.Null(GameObject.Find("RedWall"));
        Assert.Null(GameObject.Find("CheckArea1"));
        Run("d 75", "o", "-");
        Assert.NotNull(GameObject.Find("GreenWall"));
        Assert.Equal(2u, GameObject.Find("CheckAreaManager").GetComponent<CheckAreaManager>().Passed);
    }

    [Fact]
    public void GoalClearsOnlyOnceEnoughCheckAreasArePassed()
    {
        // This reaches the goal (8, 0) with no check area passed, so play goes on.
        Run("s 100", "o", "-");
        Assert.True(Manager.Playing());
        // This goes back through check area (4, 0) and returns to the goal.
        Run("w 50", "o", "s 50");
        Assert.Contains("Stage 01    Clear !!", Run("o", "-"));
    }

    [Fact]
    public void GarbageDeductsItsPointsAndGoes()
    {
        // This route ends at the garbage (8, 6).
        Run("s 100", "d 75", "o", "- 2");
        Assert.Contains("sound: garbage", output.ToString());
        Assert.Null(GameObject.Find("Garbage"));
        Manager.GameOver();
        Assert.Contains("| Game Over | ------- | 0 pt | ------- | △ 5 pt |", Run("-"));
    }

    [Fact]
    public void ClearShowsTheScoreAndStopsTheFairy()
    {
        // This goes along the whole route: (4, 0), (4, 6), (8, 6), (8, 0).
        string status = Run("s 50", "o", "d 75", "o", "s 50", "o", "a 75", "o", "-");
        // The total is 100 + 100 − 5 + 550 = 745.
        Assert.EndsWith("| Stage 01    Clear !! | 0:5 | 100 pt | 100 pt | △ 5 pt | 550 pt | 745 pt | Press space key to go back start scene.", status);
        Assert.Contains("sound: clear", output.ToString());
        // A game over after a clear must not replace the clear result or let the fairy move.
        Manager.GameOver();
        status = Run("s 10");
        Assert.Contains("fairy (8.00, 0.00)", status);
        Assert.Contains("| Stage 01    Clear !!", status);
    }

    [Fact]
    public void BonusesForLeftVorticesAndTimeDownToZero()
    {
        Run("-");
        GameObject.Find("VortexLight1").SetActive(false);
        // This sets the expected goal time to 1 second.
        Engine.Set(Manager, "expectedGoalTimeSecond", 1);
        // Two seconds against the expected 1 second gives 0 pt here, not a negative amount, and
        // the total is 0 + 50 − 0 + 0 = 50.
        Assert.Contains("| 0:2 | 0 pt | 50 pt | △ 0 pt | 0 pt | 50 pt |", Run("s 50", "o", "s 50", "o", "-"));
    }

    [Fact]
    public void GameOverShowsARedPanelOnlyWhilePlaying()
    {
        Run("-");
        Manager.GameOver("Eaten by a shark", 3);
        Assert.EndsWith("| Eaten by a shark | ------- | 0 pt | ------- | △ 3 pt | ------- | △ 3 pt | Press space key to go back start scene.", Run("-"));
        Assert.Equal(Color.red, GameObject.Find("ResultPanel").GetComponent<Image>().color);
        // Once the stage is over, neither StageClear nor a second GameOver changes the result.
        Manager.StageClear();
        Manager.GameOver();
        Assert.Contains("| Eaten by a shark |", Run("-"));
    }

    [Theory]
    [InlineData("escape")]
    [InlineData("return")]
    public void EscapeOrReturnGoesToTheTitle(string key)
    {
        Run(key);
        Assert.Equal("Opening", Scene);
    }

    [Fact]
    public void SpaceGoesToTheTitleOnlyAfterTheEnd()
    {
        // Space is ignored while the stage is still playing.
        Run("space");
        Assert.Equal("Scenes/Stages/Stage01", Scene);
        Manager.GameOver();
        Run("space");
        Assert.Equal("Opening", Scene);
    }

    [Fact]
    public void WallsShowTheirColour()
    {
        string[] colors = { "Red", "Green", "Blue", "Yellow" };
        GameObject[] walls = System.Array.ConvertAll(colors, color => GameObject.Find(color + "Wall"));
        Run("-");
        Assert.Equal(colors, System.Array.ConvertAll(walls, wall => wall.GetComponent<Renderer>().material.name));
    }
}
