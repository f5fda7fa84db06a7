/*
 * Stores a per-machine flag in PlayerPrefs that hides the calendar button, and passes calendar
 * display requests to IntentPlugin; hiding also asks MachineStateManager to refresh that machine's
 * roots.
 */
using UnityEngine;
using pririto.plugins;

public class AddToCalendarManager : MonoSingletonSelfGenerating<AddToCalendarManager> {

    /// 
    /// ShowCalendar
    /// 
    /// <param name="machine"></param>
    ///	<br><br>
    public static void ShowCalendar(MachineDisplayRoot machine) {
        IntentPlugin.showCalendar(machine);
    }

    /// 
    /// HideCalendarButton
    /// 
    /// <param name="machine"></param>
    ///	<returns> true/false </returns>
    ///	<br><br>
    public static bool HideCalendarButton(MachineDisplayRoot machine) {
        // The key joins a fixed prefix with the machine name, so each machine has its own flag; a
        // missing key reads as 0, meaning the button is shown.
        return PlayerPrefs.GetInt("hideCalendarButton_" + machine.MachineName, 0) > 0;
    }

    /// 
    /// HideCalendar
    /// 
    /// <param name="machineName"></param>
    ///	<br><br>
    public static void HideCalendar(string machineName) {
        PlayerPrefs.SetInt("hideCalendarButton_" + machineName, 1);
        PlayerPrefs.Save();
        if (MachineStateManager.Instance != null) {
            MachineStateManager.Instance.TellRootsToUpdate(machineName, UpdateCondition.OnServerUpdated, null);
        }
    }

	
}
