using UnityEngine;

/// <summary>
/// A dirty spot on one tool's layer. The tool that cleans it sends FadeOut_CleaningTool; the last
/// spot cleaned finishes the level.
/// </summary>
public class Spot : MonoBehaviour {

    void FadeOut_CleaningTool () {
        GetComponent<UnityEngine.UI.Image>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
        GameData.CompletedTasks++;
        if (GameData.CompletedTasks == GameData.TotalTasks) GameData.UnlockLevel();
    }
}
