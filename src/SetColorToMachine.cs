/*
 * Colours every widget in the array with the machine colour from LevelManager, looked up by
 * machine name or by machine number; an empty array changes nothing.
 */
using UnityEngine;

public class SetColorToMachine : MonoBehaviour {
    public UIWidget[] widget;
    public void SetColor(string machineName)
    {
        Color color = LevelManager.getMachineColor(machineName);
        foreach (UIWidget w in widget)
        {
            w.color = color; 
        }
    }
    public void SetColor(int machineNumber)
    {
        Color color = LevelManager.getMachineColor(machineNumber);
        foreach (UIWidget w in widget)
        {
            w.color = color;
        }

    }
}
