/*
 * Plays whole rooms through Room's host: each test rebuilds the scene with a cleared save at level
 * 1, the tutorial marked seen unless asked otherwise, then drags tools as a player would and reads
 * the shared statics. Drops land on a spot's exact centre through SpotPosition.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RoomTests
{
    static void Start(bool tutorialSeen = true)
    {
        PlayerPrefs.DeleteAll();
        // TUTORIAL 1 makes Init leave the tutorial off.
        if (tutorialSeen) PlayerPrefs.SetInt("TUTORIAL", 1);
        GameData.CurrentLevel = GameData.LastLevel = 1;
        Room.BuildScene();
    }

    static void Clean(int toolNo, int i, float seconds = 0) =>
        Room.Drag(toolNo, Room.SpotPosition(toolNo, i).x, Room.SpotPosition(toolNo, i).y, seconds);

    static void AssertInSlot(int toolNo)
    {
        Transform tool = Room.Tools[toolNo - 1].transform;
        // Compared as Vector2, so z is ignored.
        Assert.Equal((Vector2)tool.parent.position, (Vector2)tool.position);
        Assert.Equal("Slot" + toolNo, tool.parent.gameObject.name);
    }

    [Fact]
    public void ADropOnItsOwnSpotCleansItAndTheToolFliesBack()
    {
        Start();
        Clean(2, 3);
        // Tool 2 started with 8 actions and used one.
        Assert.Equal((1, 7), (GameData.CompletedTasks, RoomScene.ToolActionsLeft[1]));
        Assert.False(GameObject.Find("Spot2.3").GetComponent<UnityEngine.UI.Image>().enabled);
        Assert.Equal("tLeftRightClean", Room.Tools[1].transform.GetChild(0).GetComponent<Animator>().trigger);
        AssertInSlot(2);
    }

    [Fact]
    public void OnlyOneToolIsHeldAtATime()
    {
        Start();
        Room.Tools[0].OnBeginDrag(null);
        Room.Tools[1].OnBeginDrag(null);
        // Tool 1 is held, so the second begin-drag is refused.
        Assert.Equal((1, false), (CleaningTool.activeToolNo, Room.Tools[1].bDrag));
    }

    [Fact]
    public void ADropOnAnotherToolsSpotPlaysTheErrorAndUsesNothing()
    {
        Start();
        TextWriter output = Console.Out;
        StringWriter console = new StringWriter();
        // The console is captured to catch the stub's "sound:" line, and restored before
        // asserting.
        Console.SetOut(console);
        Room.Drag(1, Room.SpotPosition(2, 0).x, Room.SpotPosition(2, 0).y, 0);
        Console.SetOut(output);
        Assert.Contains("sound: Error", console.ToString());
        Assert.Equal((0, 8), (GameData.CompletedTasks, RoomScene.ToolActionsLeft[0]));
        AssertInSlot(1);
    }

    [Fact]
    public void AUsedUpToolShowsInactiveAndCannotBePickedUp()
    {
        Start();
        // Eight cleans use up all of tool 3's actions.
        for (int i = 0; i < 8; i++) Clean(3, i);
        Assert.True(Room.ToolInactive[2].enabled);
        Room.Tools[2].OnBeginDrag(null);
        Assert.Equal(0, CleaningTool.activeToolNo);
    }

    [Fact]
    public void WhenTimeRunsOutAHeldToolGoesBackAndNothingMore()
    {
        Start();
        // Holding for 286 s outlasts the level-1 clock, so the drop comes after time is out.
        Clean(1, 0, 286);
        Assert.Equal((0, true, 0, 8), (GameData.TimeLeft, GameData.bOutOfTime, GameData.CompletedTasks, RoomScene.ToolActionsLeft[0]));
        AssertInSlot(1);
        Room.Tools[1].OnBeginDrag(null);
        Assert.Equal(0, CleaningTool.activeToolNo);
    }

    [Fact]
    public void TheFirstPlayTutorialLetsOnlyToolOneCleanWhileTheGlowFollowsIt()
    {
        Start(tutorialSeen: false);
        Clean(2, 0);
        Assert.Equal((2, 0), (Tutorial.TutorialPhase, GameData.CompletedTasks));
        CleaningTool tool = Room.Tools[0];
        Input.mousePosition = tool.transform.position;
        tool.OnBeginDrag(null);
        Input.mousePosition = Room.SpotPosition(1, 0);
        tool.OnDrag(null);
        // One frame for the tutorial's glow to reach the held tool.
        PlayerLoop.RunFrame();
        Transform glow = GameObject.Find("Tutorial").transform;
        Assert.Equal((Vector2)Room.SpotPosition(1, 0), (Vector2)glow.position);
        tool.OnEndDrag(null);
        // 64 frames, enough for the clean, phase 3 and the tutorial's ending.
        Room.Wait(1);
        Assert.Equal((false, 1), (Tutorial.bTutorial, PlayerPrefs.GetInt("TUTORIAL", 0)));
        Assert.False(glow.GetComponent<UnityEngine.UI.Image>().enabled);
    }

    [Fact]
    public void CleaningEverySpotUnlocksAndSavesTheNextLevel()
    {
        Start();
        // 24 cleans, 8 per tool, finish level 1.
        for (int n = 1; n <= 3; n++)
            for (int i = 0; i < 8; i++) Clean(n, i);
        Assert.Equal((2, 2), (GameData.LastLevel, PlayerPrefs.GetInt("LastLevel", 1)));
    }
}
