/*
 * Splits the lobby's menu items into stages, each an item index range, and shows one stage at a
 * time. ShowStage activates the items in that range and shows the NextStageButton that leads out
 * of it. It also switches the background and updates PreviousStageButton, and those buttons call
 * back into ShowStage or PreviousStage. The current stage, last seen player level and saved spring
 * panel target are static, so they outlive this singleton. OnLevelLoadingSoon saves the panel
 * target, and a refresh-only ShowStage restores it a quarter second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageHandler : MonoSingleton<StageHandler>
{
    [System.Serializable]
    public class Stage
    {
        /// <summary>
        /// Inclusive range of menu item indices; the item at endIndex is hidden while a next-stage
        /// button is shown for the stage.
        /// </summary>
        public int startIndex;
        public int endIndex;
    }

    public PreviousStageButton previousStageButton;
    public NextStageButton nextStageButtonPrefab;
    public MenuFlatDraggable menuFlatDraggable;
    public UIPanel moveablePanel;

    private List<NextStageButton> stageButtons = new List<NextStageButton>();
    public List<NextStageButton> nextStageButtons
    {
        get { return this.stageButtons; }
        set { this.stageButtons = value; }
    }

    private SpringPanel m_springPanel = null;
    public SpringPanel springPanel
    {
        get
        {
            if (m_springPanel == null)
            {
                m_springPanel = this.moveablePanel.GetComponent<SpringPanel>();
            }
            return m_springPanel;
        }
    }

    public List<Stage> stageSets = new List<Stage>();

    private static Vector3 springPanelPrevCoord = Vector3.zero;
    private static int playerOldLevel = -1;
    private static int currentStageIndex = 0;

    public static int CurrentStageIndex { get { return currentStageIndex; } }

    public Stage CurrentStage { get { return this.stageSets[StageHandler.currentStageIndex]; } }

    /// <summary>
    /// The first menu item of the current stage.
    /// </summary>
    public GameObject firstStageObject { get { return this.menuFlatDraggable.menuItems[CurrentStage.startIndex].gameObject; } }

    public GameObject lastStageObject { get; private set; }

    /// <summary>
    /// At stage 0 this asks for stage -1, which ShowStage clamps back to 0.
    /// </summary>
    public void PreviousStage()
    {
        MonoSingleton<GameControlUI>.Instance.isPreviousStage = true;
        this.ShowStage(StageHandler.currentStageIndex - 1);
    }

    private void Awake()
    {
        // Registers for the OnLevelLoadingSoon notification, handled by the public method of that
        // name.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
    }

    public void OnLevelLoadingSoon()
    {
        springPanelPrevCoord = this.springPanel.target;
    }

    public void InitializeMenu()
    {
        this.menuFlatDraggable.CreateItems();
    }

    /// <summary>
    /// With previous set this only logs an error once per menu item and changes nothing; otherwise
    /// the draggable menu recomputes its path points.
    /// </summary>
    public void UpdateMenuItems(bool previous = false)
    {
        if (previous)
        {
            foreach (MenuFlatItem menuItem in this.menuFlatDraggable.menuItems)
            {
                Debug.LogError("Error: ButtonLevelLoaders no longer exist, and need to be upgraded to MachineDisplay");
            }
        }
        else
        {
            this.menuFlatDraggable.UpdatePathPoints();
        }
    }

    /// <summary>
    /// If the player's level is unchanged since the last call and forceStep is false, the requested
    /// index is ignored and the current stage is redrawn, with the saved spring panel target
    /// restored afterwards. A level change records the new level and uses the requested index.
    /// Negative indices clamp to 0.
    /// </summary>
    public void ShowStage(int stageIndex, bool forceStep = true)
    {
        int curLevel = App.Player.level;
        bool onlyRefrash = false;
        if (playerOldLevel != curLevel)
        {
            playerOldLevel = curLevel;
        }
        else if (!forceStep)
        {
            onlyRefrash = true;
            stageIndex = StageHandler.currentStageIndex;
        }


        if (stageIndex <= 0)
        {
            stageIndex = 0;
        }

        StageHandler.currentStageIndex = stageIndex;

        // Example: a stage with startIndex 5 and endIndex 9 leaves items 5 to 9 active and every
        // other item inactive.
        for (int i = 0; i < this.menuFlatDraggable.menuItems.Length; i++)
        {

            if (i < this.stageSets[stageIndex].startIndex)
            {
                NGUITools.SetActive(this.menuFlatDraggable.menuItems[i].gameObject, false);
            }
            else if (i < this.stageSets[stageIndex].endIndex + 1)
            {
                NGUITools.SetActive(this.menuFlatDraggable.menuItems[i].gameObject, true);
            }
            else
            {
                NGUITools.SetActive(this.menuFlatDraggable.menuItems[i].gameObject, false);
            }
        }

        for (int i = 0; i < this.stageButtons.Count; i++)
        {
            // A button for stage N is shown on stage N-1, and buttons for 0 and 1 both map to
            // stage 0; while shown, it replaces the stage's endIndex item, which is hidden if it
            // exists.
            if (Mathf.Max(this.stageButtons[i].toStageIndex - 1, 0) == stageIndex)
            {
                NGUITools.SetActive(this.stageButtons[i].gameObject, true);

                if (this.CurrentStage.endIndex <= this.menuFlatDraggable.menuItems.Length - 1)
                {
                    NGUITools.SetActive(this.menuFlatDraggable.menuItems[this.CurrentStage.endIndex].gameObject, false);
                }
            }
            else
            {
                NGUITools.SetActive(this.stageButtons[i].gameObject, false);
            }
        }

        StartCoroutine(this.menuFlatDraggable.WaitAFrameThenReposition());

        StageBackgroundSwitch.Instance.SwitchSet(stageIndex);
        this.previousStageButton.HandleButton(stageIndex);

        // The stage button at the current index when one exists for this stage, else the last menu
        // item overall.
        lastStageObject = this.ContainsStageButtonInStage (stageIndex) ? this.stageButtons[StageHandler.currentStageIndex].gameObject : 
                            this.menuFlatDraggable.menuItems[this.menuFlatDraggable.menuItems.Length - 1].gameObject;

        this.EnablePanelUpdate();

        // ApplySpringPanelCoords is invoked by name, so renaming it breaks this call.
        if (onlyRefrash)
            this.Invoke("ApplySpringPanelCoords", 0.25f);

    }

    void ApplySpringPanelCoords()
    {
        this.springPanel.target = springPanelPrevCoord;
    }

    void RepositionGrid()
    {
        this.menuFlatDraggable.RepositionGrid();
    }

    void DragPanelReset()
    {
        this.menuFlatDraggable.DragPanelResetPostion();
    }

    void RecenterTarget()
    {
        this.menuFlatDraggable.RecenterOnTarget(this.firstStageObject.gameObject);
    }

    void EnablePanelUpdate()
    {
        this.menuFlatDraggable.panelUpdate = true;
    }

    /// <summary>
    /// A stage ends at level endIndex * levelDiffUnlock, and a player exactly on that level goes to
    /// the next stage. Example with levelDiffUnlock 5 and stages ending at items 9 and 19 (levels
    /// 45 and 95): level 30 gives 0, 45 gives 1, and 95 or 200 gives the last index, 1. An empty
    /// list gives 0.
    /// </summary>
    public int GetStageIndexFromLevel(int playerLevel)
    {
        int newStageIndex = 0;
        for (int i = 0; i < this.stageSets.Count; i++)
        {
            newStageIndex = i;
            if (playerLevel <= this.stageSets[i].endIndex * menuFlatDraggable.levelDiffUnlock)
            {
                if (playerLevel == this.stageSets[i].endIndex * menuFlatDraggable.levelDiffUnlock)
                {
                    continue;
                }
                break;
            }
        }
        Debug.Log("GetStageIndexFromLevel(" + playerLevel + " ) return " + newStageIndex);
        return newStageIndex;
    }

    /// <summary>
    /// True when the index is below both the stage count and the stage button count; a negative
    /// index also returns true.
    /// </summary>
    public bool ContainsStageButtonInStage(int stage)
    {
        bool ret = false;

        if (stage < stageSets.Count && stage < stageButtons.Count)
            ret = true;

        return ret;
    }

    /// <summary>
    /// True when some stage ends at this menu item index, the slot a next-stage button takes over.
    /// </summary>
    public bool ContainsStageButtonInMenuItem(int itemIndex)
    {
        for (int i = 0; i < this.stageSets.Count; i++)
        {
            if (this.stageSets[i].endIndex == itemIndex)
            {
                return true;
            }
        }
        return false;
    }
}
