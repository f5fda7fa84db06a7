/*
 * Reuses the info panel to show live slot machine state. Start caches the SlotsEngine singleton
 * and adds an error row when the scene holds more than one SlotsEngine. It also keeps a typed
 * reference when the machine is a FiveStar machine. Update creates or refreshes every other row
 * through UpdateInfo, so those rows appear on the first frame rather than in Start.
 */
using UnityEngine;

public class DebugSlotsEngine : DebugInfoPanel
{
    private SlotsEngine slotsEngine;
    private int slotsEnginesCount;
    private FiveStarSlotMachine fiveStarSlotMachine;

    void Start()
    {
        NGUITools.SetActive(label.gameObject, false);

        slotsEngine = SlotsEngine.Instance;

        slotsEnginesCount = GameObject.FindObjectsOfType<SlotsEngine>().Length;
        if(slotsEnginesCount > 1)
        {
            AddInfo("ERROR", "[ff2222]" + slotsEnginesCount.ToString() + " SlotsEngine(s) found.[-]");
        }

        if(slotsEngine.machine.type == SlotMachine.MachineType.FiveStar)
        {
            fiveStarSlotMachine = SlotsEngine.Instance.machine as FiveStarSlotMachine;
        }
    }

    void Update()
    {
        UpdateInfo("lastResults: ", this.LastSlotResults(), false);

        UpdateInfo("spinType: ", slotsEngine.machine.spinType.ToString());
        // A trailing newline in the value leaves a gap before the next group of rows.
        UpdateInfo("NextToken: ", slotsEngine.machine.NextToken().ToString() + "\n");
        UpdateInfo("lineLevelSelection: ", slotsEngine.machine.lineLevelSelection.ToString());
        UpdateInfo("betLevelSelection: ", slotsEngine.betLevelSelection.ToString());
        UpdateInfo("currentPlayPrice: ", slotsEngine.machine.currentPlayPrice.ToString() + "\n");

        UpdateInfo("machine.type: ", slotsEngine.machine.type.ToString());
        UpdateInfo("machinePrice: ", slotsEngine.machinePrice.ToString(Game.numberFormatInt) + "\n");
        UpdateInfo("OVERLAY: ", slotsEngine.HasState(SlotsEngine.State.OVERLAY).ToString());
        UpdateInfo("AUTOSPIN: ", slotsEngine.HasState(SlotsEngine.State.AUTOSPIN).ToString());

        // The locked-stars row exists only for FiveStar machines and reads the reference cached in
        // Start.
        if(slotsEngine.machine.type == SlotMachine.MachineType.FiveStar)
        {
            UpdateInfo("locked:\n", PrettyPrint.printJSON(fiveStarSlotMachine.freespinStarsLocked, false, false));
        }

        UpdateInfo("machine.creditWinningsMult: ", slotsEngine.machine.creditWinningsMult.ToString() + "x\n");

        table.Reposition();
    }

    private string LastSlotResults()
    {
        string result = "\n";

        // Rows are the outer loop and reels the inner one, so each output line is one row. With 3
        // rows and 5 reels this gives three lines of five symbols separated by three spaces;
        // GetSymbol takes the reel index first.
        for(int i = 0; i < SlotsEngine.Instance.machine.numberOfRows; i++)
        {
            for(int j = 0; j < SlotsEngine.Instance.machine.numberOfReels; j++)
            {
                result += SlotsEngine.Instance.machine.GetSymbol(j, i);
                result += "   ";
            }
            result += '\n';
        }
        return result;
    }
}
