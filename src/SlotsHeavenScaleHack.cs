/*
 * In Awake, sets transformToScale's local scale to one preset for BlazingSevens machines and
 * another for FiveStar machines, based on the current level's machine type. Any other machine type
 * leaves the scale as it is.
 */
using UnityEngine;

public class SlotsHeavenScaleHack : MonoBehaviour
{
    public Transform transformToScale;
    public Vector3 blazingSevensScale = new Vector3(1.5f, 1.5f, 1.5f);
    public Vector3 fiveStarScale = new Vector3(1.07f, 1.07f, 1.07f);

    private void Awake()
    {
        if (LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.BlazingSevens)
        {
            transformToScale.localScale = blazingSevensScale;
        }
        else if (LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.FiveStar)
        {
            transformToScale.localScale = fiveStarScale;
        }
    }
}
