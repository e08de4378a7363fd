using UnityEngine;
using System.Collections;

/// <summary>
/// The room's start: a new level, GameData.TotalTasks / 3 actions for each of the three tools, and the
/// clock, which takes one from GameData.TimeLeft each second and sets GameData.bOutOfTime at 0.
/// </summary>
public class RoomScene : MonoBehaviour {

    public static int[] ToolActionsLeft = new int[3];
    public static bool bTaskAnim;

    void Start () {
        GameData.Init();
        GameData.SetNewLevel();
        for (int i = 0; i < ToolActionsLeft.Length; i++) ToolActionsLeft[i] = GameData.TotalTasks / 3;
        StartCoroutine("CountDown");
    }

    IEnumerator CountDown () {
        while (GameData.TimeLeft > 0)
        {
            yield return new WaitForSeconds(1f);
            GameData.TimeLeft--;
        }
        GameData.bOutOfTime = true;
    }
}
