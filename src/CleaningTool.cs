/*
 * Makes a UI cleaning tool draggable, and lets only one tool be held at a time through the static
 * activeToolNo slot that every instance shares. OnBeginDrag claims the free slot and moves the
 * tool under the "ActiveTool" object, and OnDrag keeps it under the pointer. OnEndDrag looks for
 * colliders on the tool's own interact layer. On a hit it fades them, spends actions from
 * RoomScene.ToolActionsLeft and runs CleanAndMoveBack; on a miss it runs MoveBack. Both coroutines
 * return the tool to its slot and free activeToolNo, and running out of time (GameData.bOutOfTime)
 * also sends a held tool back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class CleaningTool : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Offset from the pointer's world point to the tool, taken at drag start with z dropped, so
    /// the tool keeps the spot where it was grabbed.
    /// </summary>
    Vector3 diffPos = new Vector3(0, 0, 0);
    public ToolType toolType;
    Vector3 StartPosition;
    /// <summary>
    /// Set once this tool's action counter reaches zero; after that OnBeginDrag, OnDrag and
    /// OnEndDrag ignore it.
    /// </summary>
    bool bIskoriscen;

    public bool bDrag;

    Transform StartParent;
    Transform ActiveToolParent;

    RectTransform recTransform;


    float x;
    float y;

    /// <summary>
    /// Picks the layer name "Tool&lt;N&gt;Interact" and index N-1 in RoomScene.ToolActionsLeft, and
    /// is compared with activeToolNo, where 0 means no tool.
    /// </summary>
    public int ToolNo;
    /// <summary>
    /// Static, so it is shared by all tools; it is set in OnBeginDrag and reset to 0 when
    /// CleanAndMoveBack or MoveBack finishes.
    /// </summary>
    public static int activeToolNo = 0;

    /// <summary>
    /// True from the start of CleanAndMoveBack until 0.5 s after the tool is back in its slot.
    /// </summary>
    public static bool bCleaning = false;
    public static GameObject itemBeingDragged;
    /// <summary>
    /// Stops MoveBack runs from overlapping; Update and OnEndDrag can both start it when time runs
    /// out.
    /// </summary>
    bool bMovingBack;

    /// <summary>
    /// Gives three tool types for rooms 1 to 8, for example room 3 gives duster, brush and sponge;
    /// any other room gets three none entries.
    /// </summary>
    public static ToolType[] ReturnRoomTools(int room) { //Koji alata imaju u određenoj sobi
        ToolType[] ReturnArr = new ToolType[3];
        ReturnArr[0] = ToolType.none; ReturnArr[1] = ToolType.none; ReturnArr[2] = ToolType.none;
        if (room == 1) {
            ReturnArr[0] = ToolType.duster; ReturnArr[1] = ToolType.brush; ReturnArr[2] = ToolType.sponge;
        }
        if (room == 2) {
            ReturnArr[0] = ToolType.duster; ReturnArr[1] = ToolType.brush; ReturnArr[2] = ToolType.sponge;
        }
        if (room == 3) {
            ReturnArr[0] = ToolType.duster; ReturnArr[1] = ToolType.brush; ReturnArr[2] = ToolType.sponge;
        }
        if (room == 4) {
            ReturnArr[0] = ToolType.duster; ReturnArr[1] = ToolType.brush; ReturnArr[2] = ToolType.sponge;
        }
        if (room == 5) {
            ReturnArr[0] = ToolType.duster; ReturnArr[1] = ToolType.brush; ReturnArr[2] = ToolType.sponge;
        }
        if (room == 6) {
            ReturnArr[0] = ToolType.duster; ReturnArr[1] = ToolType.brush; ReturnArr[2] = ToolType.sponge;
        }
        if (room == 7) {
            ReturnArr[0] = ToolType.duster; ReturnArr[1] = ToolType.brush; ReturnArr[2] = ToolType.sponge;
        }
        if (room == 8) {
            ReturnArr[0] = ToolType.duster; ReturnArr[1] = ToolType.brush; ReturnArr[2] = ToolType.sponge;


        }

        return ReturnArr;
    }


    /// <summary>
    /// Resets the shared statics as well as its own flags, so every tool's Start clears
    /// activeToolNo and bCleaning.
    /// </summary>
    public void Start()
    {
        bCleaning = false;
        bDrag = false;
        activeToolNo = 0;


        recTransform = this.transform.GetComponent<RectTransform>();
        // A broom is placed at (48, 69) and the other listed types are centred; any other type
        // keeps its anchored position.
        switch (toolType)
        {
            case ToolType.sponge:
                recTransform.anchoredPosition = Vector3.zero;
                break;
            case ToolType.duster:
                recTransform.anchoredPosition = Vector3.zero;
                break;
            case ToolType.brush:
                recTransform.anchoredPosition = Vector3.zero;
                break;
            case ToolType.broom:
                recTransform.anchoredPosition = new Vector3(48f, 69f, 0);
                break;
        }

        // Taken after anchoring, so MoveBack and CleanAndMoveBack return to this world position
        // and parent.
        StartPosition = this.transform.position;
        StartParent = this.transform.parent;
        // Needs an object named "ActiveTool" in the scene.
        ActiveToolParent = GameObject.Find("ActiveTool").transform;
    }


    void Update()
    {
        if (GameData.bOutOfTime)
        {
            // Clearing bDrag makes this start MoveBack only once, and OnDrag and OnEndDrag then
            // ignore the rest of the gesture.
            if (bDrag)
            {
                StartCoroutine("MoveBack");
                bDrag = false;
            }
            
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (GameData.bOutOfTime) return;

        bCleaning = false; 

        // During the first-run tutorial, only tool 1 can be picked up, and only in phase 2.
        if (Tutorial.bTutorial && GameData.TutorialShown == 0)
        {
            if (Tutorial.TutorialPhase != 2) return;
            if (ToolNo != 1) return;
        }

        // Goes ahead only if the tool has actions left, is not already held and no tool holds the
        // slot.
        if (!bIskoriscen && !bDrag && activeToolNo == 0)
        {

            SoundManager.Instance.Play_ToolClick();


            bDrag = true;

            diffPos = this.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            diffPos = new Vector3(diffPos.x, diffPos.y, 0f);

            // Moving it out from under its slot keeps the slot's Mask from clipping it while it is
            // dragged.
            this.transform.parent = ActiveToolParent;


            activeToolNo = ToolNo;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!bIskoriscen && bDrag && (activeToolNo == ToolNo) )
        {
            x = Input.mousePosition.x;
            y = Input.mousePosition.y;
            // Converts the pointer at a depth of 100 and adds the grab offset.
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 100)) + diffPos;
           
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (GameData.bOutOfTime)
        {
            StartCoroutine("MoveBack");
            return;
        }

        if (!bIskoriscen && bDrag && (activeToolNo == ToolNo))
        {
            x = Input.mousePosition.x;
            y = Input.mousePosition.y;
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 100)) + diffPos;
            this.transform.localScale = Vector3.one;
            bDrag = false;
            

            // Finds colliders within 0.5 world units on this tool's interact layer only, for
            // example "Tool2Interact" for ToolNo 2.
            Collider2D[] itemsHit = Physics2D.OverlapCircleAll(this.transform.position, 0.5f, 1 << LayerMask.NameToLayer("Tool" + ToolNo.ToString() + "Interact"));

            if (itemsHit.Length != 0)
            {
                Transform ObjectCleaned = null;
                // Each hit spends one action, so 1 action left and two hits leaves -1; the tool is
                // used up once the count is zero or less.
                for (int i = 0; i < itemsHit.Length; i++)
                {
                    itemsHit[i].transform.SendMessage("FadeOut_CleaningTool");
                    RoomScene.ToolActionsLeft[ToolNo - 1]--;
                    // Holds the last collider in the array, and that one is where the tool moves.
                    ObjectCleaned = itemsHit[i].transform;
                    if (RoomScene.ToolActionsLeft[ToolNo - 1] <= 0) bIskoriscen = true;
                }

                if (toolType == ToolType.sponge) this.transform.GetChild(0).GetComponent<Animator>().SetTrigger("tUpDownClean");
                if (toolType == ToolType.brush) this.transform.GetChild(0).GetComponent<Animator>().SetTrigger("tLeftRightClean");
                if (toolType == ToolType.duster) this.transform.GetChild(0).GetComponent<Animator>().SetTrigger("tDusterClean");

              


                // Target point: the sponge goes onto the object, the brush 0.3 above it and the
                // duster 0.2 to the left.
                Vector3 poz2 = ObjectCleaned.position;
                if (toolType == ToolType.sponge) poz2 = ObjectCleaned.position;
                if (toolType == ToolType.brush) poz2 = ObjectCleaned.position + new Vector3(0f, 0.3f, 0f);
                if (toolType == ToolType.duster) poz2 = ObjectCleaned.position + new Vector3(-0.2f, 0f, 0f);

                StartCoroutine("CleanAndMoveBack", poz2);

                //Provera za tutorial
                if (Tutorial.bTutorial && GameData.TutorialShown == 0)
                {
                    // Cleaning something during tutorial phase 2 moves the tutorial to phase 3.
                    if (Tutorial.TutorialPhase == 2)
                    {
                        Tutorial.TutorialPhase = 3; //Zavrsio cistenje
                    }

                }

            }
            else
            {
                // A miss plays the error sound, and MoveBack frees the slot.
                SoundManager.Instance.Play_Error();
                StartCoroutine("MoveBack");
                return;
            }


        }
    }

    /// <summary>
    /// Moves the tool to poz2, waits for the cleaning animation, then eases it back to its slot and
    /// frees activeToolNo; it also sets RoomScene.bTaskAnim.
    /// </summary>
    IEnumerator CleanAndMoveBack(Vector3 poz2)
    {
        float pom = 0f;
        RoomScene.bTaskAnim = true;
        bCleaning = true;
        // The step is just under 0.2, so pom passes 1 only on the sixth step; Lerp clamps t to 1,
        // so that step lands exactly on poz2.
        while(pom < 1f)
        {
            pom += 0.19999999f;
            this.transform.position = Vector3.Lerp(this.transform.position, poz2, pom);
            yield return new WaitForSeconds(0.02f); 
        }
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForEndOfFrame();

        // Length of the current layer-0 state, read after the waits above, is how long the tool
        // stays on the object.
        float WaitTime = this.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSeconds(WaitTime);


        this.transform.parent = StartParent;
        // The slot's Mask and Image are turned off while the tool travels back so it isn't
        // clipped, and turned on again when it arrives.
        this.transform.parent.GetComponent<Mask>().enabled = false;
        this.transform.parent.GetComponent<UnityEngine.UI.Image>().enabled = false;
        yield return new WaitForEndOfFrame();

        pom = 0f;
        // Each step lerps from the current position by a growing fraction; once pom reaches 1 the
        // position is set exactly.
        while (pom < 1f)
        {
            pom += 0.1f;
            this.transform.position = Vector3.Lerp(this.transform.position, StartPosition, pom);
            yield return new WaitForSeconds(0.02f);
        }
        this.transform.position = StartPosition;


        this.transform.parent.GetComponent<Mask>().enabled = true;
        this.transform.parent.GetComponent<UnityEngine.UI.Image>().enabled = true;
        activeToolNo = 0;


        // A used-up tool turns on the "toolInactive" image, a child of its slot's parent.
        if (bIskoriscen)
        {
            this.transform.parent.parent.FindChild("toolInactive").GetComponent<Image>().enabled = true;
           
        }

        // bCleaning stays true 0.5 s after the return.
        yield return new WaitForSeconds(0.5f);

        bCleaning = false;
    }


    IEnumerator MoveBack()
    {
        yield return new WaitForEndOfFrame();

        // A second call while a return is under way does nothing.
        if(!bMovingBack)
        {
            bMovingBack = true;
            this.transform.parent = StartParent;
            this.transform.parent.GetComponent<Mask>().enabled = false;
            this.transform.parent.GetComponent<UnityEngine.UI.Image>().enabled = false;
            yield return new WaitForEndOfFrame();

            float pom = 0f;
            while (pom < 1f)
            {
                pom += 0.1f;
                this.transform.position = Vector3.Lerp(this.transform.position, StartPosition, pom);
                yield return new WaitForSeconds(0.02f);
            }
            this.transform.position = StartPosition;


            this.transform.parent.GetComponent<Mask>().enabled = true;
            this.transform.parent.GetComponent<UnityEngine.UI.Image>().enabled = true;
            activeToolNo = 0;

            bMovingBack = false;
        }

    }

    /// <summary>
    /// Lets other scripts send the tool back to its slot.
    /// </summary>
    public void StartMoveBack()
    {
        StartCoroutine("MoveBack");
    }


}
