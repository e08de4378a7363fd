/*
 * Static game-wide state: level progress, time, hints, task counts and the tutorial flag. The
 * unlocked level and tutorial status are saved through PlayerPrefs keys "LastLevel" and
 * "TUTORIAL". Init loads the tutorial state, SetNewLevel resets per-level values and UnlockLevel
 * moves progress forward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameData : MonoBehaviour {

    public int Score;
    public static int CurrentLevel = 1;
    public static int LastLevel = 1;
    public static int TimeLeft = 285;
    public static bool bOutOfTime = false;

    public static int VideoBonusTime = 60;

    public static int CompletedTasks = 0;
    public static int TotalTasks = 24;

    public static int HintsLeft = 3;
    public static int VideoHints = 2;

    public static bool bWatchVideoReady = false;
    public static bool bWatchVideoStart = false;

    public static float AnimationInactiveTime = 3f;

    public static bool TestTutorial = false;

    public static int TutorialShown = 0;

    public static void UnlockLevel()
    {
        // Only finishing the highest unlocked level unlocks the next one, up to level 8.
        if (CurrentLevel == LastLevel)
        {
            
            if (LastLevel < 8) LastLevel++;
        }

        // Saves only when the value is higher, so the stored level never goes down.
        if (PlayerPrefs.GetInt("LastLevel", 1) < LastLevel)
        {
            PlayerPrefs.SetInt("LastLevel", LastLevel);
        }

    }

    public static void SetNewLevel()
    {
        bOutOfTime = false;
        // Level 1 gets 285 s and level 8 gets 180 s.
        TimeLeft = 300 - (CurrentLevel * 15);
        HintsLeft = 3; 
        VideoHints = 2;
        CompletedTasks = 0;
    }

    public static void TuturialOver()
    {
        TutorialShown = 1;
        PlayerPrefs.SetInt("TUTORIAL", 1);
    }



    public static void Init()
    {
        bOutOfTime = false;
        TutorialShown = PlayerPrefs.GetInt("TUTORIAL", 0);

        // Any stored value above 0 counts as tutorial done; the phase starts at 0 either way.
        if(TutorialShown > 0)
        {
            Tutorial.bTutorial = false;
            
        } else
        {
            Tutorial.bTutorial = true;
        }

        Tutorial.TutorialPhase = 0;

    }

}
