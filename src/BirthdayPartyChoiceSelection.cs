/*
 * Shows a set of choice buttons. A click passes the button's list index to the current
 * BirthdaySlotMachine as the feature set and hides the panel. Show resets chosenIndex to -1 before
 * opening, and the random pick button only hides the panel without telling the machine.
 */
using UnityEngine;
using System.Collections.Generic;

public class BirthdayPartyChoiceSelection : MonoBehaviour {

    public List<GameObject> choiceButtons;

    public UIButton randomPick;
    public int chosenIndex = -1;

    // Use this for initialization
	void Start () {
        for (int i = 0; i < choiceButtons.Count; i++)
        {
            UIEventListener.Get(choiceButtons[i].gameObject).onClick += onChoiceClicked;
        }
        UIEventListener.Get(randomPick.gameObject).onClick += onRandomPickClicked;

	}

    public void Show()
    {
        chosenIndex = -1;
        NGUITools.SetActive(this.gameObject, true);
    }

    void onChoiceClicked(GameObject sender)
    {
        for (int i = 0; i < choiceButtons.Count; i++)
        {
            // A sender not in the list leaves chosenIndex at -1, and that value is passed to the
            // machine.
            if (choiceButtons[i] == sender)
            {
                chosenIndex = i;

            }
        }

        BirthdaySlotMachine m = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as BirthdaySlotMachine;

        m.SelectFeatureSet(chosenIndex);

        NGUITools.SetActive(this.gameObject, false);

    }

    void onRandomPickClicked(GameObject sender)
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
