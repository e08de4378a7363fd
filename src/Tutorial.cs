using UnityEngine;

/// <summary>
/// The first-play tutorial. GameData.Init starts it at phase 0; it moves on to phase 2, where its
/// Glow follows Tool1 and only tool 1 can be dragged. CleaningTool sets phase 3 once tool 1 has
/// cleaned, and the tutorial then ends.
/// </summary>
public class Tutorial : MonoBehaviour {

    public static bool bTutorial;
    public static int TutorialPhase;
    public Transform Tool1;

    void Update () {
        if (!bTutorial) return;
        if (TutorialPhase == 0)
        {
            TutorialPhase = 2;
            GetComponent<Glow>().ActiveItem = Tool1;
        }
        else if (TutorialPhase == 3)
        {
            GameData.TuturialOver();
            bTutorial = false;
            GetComponent<Glow>().ActiveItem = null;
        }
    }
}
