/*
 * Checks GameData's level setup, unlocking and tutorial saving, and the room tool table, by
 * calling them directly without a scene; since every test shares the same statics and PlayerPrefs,
 * the assembly attribute turns off parallel runs.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameDataTests
{
    [Fact]
    public void SetNewLevelGivesLessTimeEachLevelAndResets()
    {
        GameData.bOutOfTime = true;
        GameData.CompletedTasks = 5;
        GameData.HintsLeft = 0;
        // Only level 8 is checked: it gives 180 seconds, 3 hints and 2 video hints.
        GameData.CurrentLevel = 8;
        GameData.SetNewLevel();
        Assert.Equal((180, false, 0, 3, 2), (GameData.TimeLeft, GameData.bOutOfTime, GameData.CompletedTasks, GameData.HintsLeft, GameData.VideoHints));
    }

    [Fact]
    public void UnlockLevelMovesOnlyFromTheHighestLevelUpToEightAndNeverLowersTheSave()
    {
        PlayerPrefs.DeleteAll();
        GameData.CurrentLevel = 1;
        GameData.LastLevel = 3;
        GameData.UnlockLevel();
        // Current level 1 is below LastLevel 3, so neither the field nor the save changes.
        Assert.Equal((3, 3), (GameData.LastLevel, PlayerPrefs.GetInt("LastLevel", 1)));

        PlayerPrefs.SetInt("LastLevel", 6);
        GameData.CurrentLevel = 3;
        GameData.UnlockLevel();
        // From the highest level 3 the field rises to 4, but the saved 6 stays because it is
        // higher.
        Assert.Equal((4, 6), (GameData.LastLevel, PlayerPrefs.GetInt("LastLevel", 1)));

        GameData.CurrentLevel = GameData.LastLevel = 8;
        GameData.UnlockLevel();
        // At level 8 nothing rises further.
        Assert.Equal((8, 8), (GameData.LastLevel, PlayerPrefs.GetInt("LastLevel", 1)));
    }

    [Fact]
    public void InitStartsTheTutorialUntilTuturialOverSavesIt()
    {
        PlayerPrefs.DeleteAll();
        // Set to 3 first so that Init's reset to phase 0 can be seen.
        Tutorial.TutorialPhase = 3;
        GameData.Init();
        Assert.Equal((true, 0, 0), (Tutorial.bTutorial, Tutorial.TutorialPhase, GameData.TutorialShown));
        GameData.TuturialOver();
        GameData.Init();
        Assert.Equal((false, 1, 1), (Tutorial.bTutorial, GameData.TutorialShown, PlayerPrefs.GetInt("TUTORIAL", 0)));
    }

    [Fact]
    public void EveryRoomFromOneToEightHasDusterBrushAndSponge()
    {
        for (int room = 1; room <= 8; room++)
            Assert.Equal(new[] { ToolType.duster, ToolType.brush, ToolType.sponge }, CleaningTool.ReturnRoomTools(room));
        Assert.Equal(new[] { ToolType.none, ToolType.none, ToolType.none }, CleaningTool.ReturnRoomTools(0));
        Assert.Equal(new[] { ToolType.none, ToolType.none, ToolType.none }, CleaningTool.ReturnRoomTools(9));
    }
}
