// The host's part for the room: builds the scene in code, as a scene file would hold it, then
// reads the player's drags, one command a line, and runs frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Room
{
    /// <summary>
    /// Indexed by tool number minus one and refilled by every BuildScene, so they refer to the last
    /// room built; Drag, State and the tests read them.
    /// </summary>
    public static readonly CleaningTool[] Tools = new CleaningTool[3];
    public static readonly Image[] ToolInactive = new Image[3];

    /// <summary>
    /// Tool n's spots lie in a row at y = 100n + 100, 100 apart from x = 100; tool 2, spot 3 gives
    /// (400, 300, 0).
    /// </summary>
    public static Vector3 SpotPosition(int toolNo, int i) => new Vector3(100 * i + 100, 100 * toolNo + 100, 0);

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name, typeof(RectTransform));
        child.transform.parent = parent.transform;
        // Set after parenting, which keeps the new object's origin position, so each child starts
        // where its parent is.
        child.transform.position = parent.transform.position;
        return child;
    }

    /// <summary>Builds the room and runs its first frame.</summary>
    public static void BuildScene()
    {
        // Drops the earlier scene and its coroutines, so a rebuilt room, as each test makes,
        // starts empty.
        PlayerLoop.Clear();
        new GameObject("Camera").AddComponent<Camera>();
        new GameObject("ActiveTool");
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.ToolClick = new GameObject("ToolClick").AddComponent<AudioSource>();
        sound.Error = new GameObject("Error").AddComponent<AudioSource>();
        ToolType[] toolTypes = CleaningTool.ReturnRoomTools(GameData.CurrentLevel);
        // Read before RoomScene's Start runs GameData.Init and SetNewLevel in the first frame;
        // integer division drops any remainder.
        int spotsPerTool = GameData.TotalTasks / 3;
        for (int n = 1; n <= 3; n++)
        {
            GameObject panel = new GameObject("Panel" + n, typeof(RectTransform));
            panel.transform.position = new Vector3(100 * n, 50, 0);
            GameObject slot = Child(panel, "Slot" + n);
            slot.AddComponent<Mask>();
            slot.AddComponent<Image>();
            GameObject tool = Child(slot, "Tool" + n);
            CleaningTool cleaningTool = Tools[n - 1] = tool.AddComponent<CleaningTool>();
            cleaningTool.ToolNo = n;
            cleaningTool.toolType = toolTypes[n - 1];
            Child(tool, "Animation").AddComponent<Animator>();
            ToolInactive[n - 1] = Child(panel, "toolInactive").AddComponent<Image>();
            ToolInactive[n - 1].enabled = false;
            for (int i = 0; i < spotsPerTool; i++)
            {
                // Each tool's spots get a layer of their own, registered on first use, so an
                // overlap masked to that layer finds only them.
                GameObject spot = new GameObject("Spot" + n + "." + i) { layer = LayerMask.NameToLayer("Tool" + n + "Interact") };
                spot.transform.position = SpotPosition(n, i);
                // Radius 20 keeps neighbouring spots, 100 apart, from overlapping.
                spot.AddComponent<Collider2D>().radius = 20;
                spot.AddComponent<Image>();
                spot.AddComponent<Spot>();
            }
            // Tells the player where to drag, e.g. tool 1 at 100 50 with its spots at 100 200, 200
            // 200 and on.
            Console.WriteLine("tool " + n + " (" + toolTypes[n - 1] + ") at " + Place(panel.transform.position) + "; its spots at "
                + string.Join(", ", Enumerable.Range(0, spotsPerTool).Select(i => Place(SpotPosition(n, i)))));
        }
        GameObject tutorial = new GameObject("Tutorial", typeof(RectTransform));
        tutorial.AddComponent<Image>();
        tutorial.AddComponent<Glow>();
        // Awake already ran inside AddComponent; Tool1 is set before the tutorial's first Update.
        tutorial.AddComponent<Tutorial>().Tool1 = Tools[0].transform;
        new GameObject("RoomScene").AddComponent<RoomScene>();
        // This first frame calls every Start, so the level, tool actions and clock are only set up
        // from here on.
        PlayerLoop.RunFrame();
    }

    static string Place(Vector3 position) => position.x + " " + position.y;

    /// <summary>
    /// Runs 1/64 s frames until the time is covered: 1 gives 64 frames, 0.01 one frame, zero or
    /// less none.
    /// </summary>
    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += PlayerLoop.deltaTime) PlayerLoop.RunFrame();
    }

    /// <summary>Picks tool N up where it lies, holds it at x y for the given seconds, drops it, and runs frames until it is back.</summary>
    public static void Drag(int toolNo, float x, float y, float seconds)
    {
        // toolNo must be 1 to 3, else the index throws.
        CleaningTool tool = Tools[toolNo - 1];
        PointerEventData eventData = new PointerEventData();
        // The pointer is on the tool when the drag begins, then jumps to x y for a single OnDrag,
        // with no path between.
        Input.mousePosition = tool.transform.position;
        tool.OnBeginDrag(eventData);
        Input.mousePosition = new Vector3(x, y, 0);
        tool.OnDrag(eventData);
        Wait(seconds);
        // After the drop, frames run until activeToolNo is back to 0.
        tool.OnEndDrag(eventData);
        while (CleaningTool.activeToolNo != 0) PlayerLoop.RunFrame();
    }

    /// <summary>
    /// The clock, tasks done of total, actions left for tools 1 to 3, the numbers of tools shown
    /// inactive, and the tutorial phase or off.
    /// </summary>
    public static string State() =>
        "time " + GameData.TimeLeft + ", tasks " + GameData.CompletedTasks + "/" + GameData.TotalTasks
        + ", actions " + string.Join(" ", RoomScene.ToolActionsLeft)
        + ", used up [" + string.Join(" ", Enumerable.Range(1, 3).Where(n => ToolInactive[n - 1].enabled)) + "]"
        + ", tutorial " + (Tutorial.bTutorial ? "phase " + Tutorial.TutorialPhase : "off") + ", LastLevel " + GameData.LastLevel;

    /// <summary>
    /// Prints the state after each line until input ends; a first word other than drag or wait
    /// changes nothing.
    /// </summary>
    public static void Main()
    {
        BuildScene();
        Console.WriteLine(State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Extra spaces are allowed; a blank line is skipped without printing a state.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Missing numbers count as 0, so 'drag 2 400 300' holds for no time; parsing is
            // culture-invariant, and a non-number throws and ends the program.
            float Number(int i) => i < words.Length ? float.Parse(words[i], CultureInfo.InvariantCulture) : 0f;
            if (words.Length == 0) continue;
            if (words[0] == "drag") Drag((int)Number(1), Number(2), Number(3), Number(4));
            else if (words[0] == "wait") Wait(Number(1));
            Console.WriteLine(State());
        }
    }
}
