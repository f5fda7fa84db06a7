/*
 * Loads the MachineTypeDefinition asset matching the current slot machine's type from Resources
 * and caches it in a static field.
 */
using UnityEngine;


[System.Serializable]
public class MachineTypeDefinition : ScriptableObject
{

    [Header("FreeSpinUIs")]
    public GameObject[] freeSpinUIPrefabs;

    private static MachineTypeDefinition _current;

    public static MachineTypeDefinition Current
    {
        get
        {
            // Reloads when the cached asset's name differs from the type name, e.g. ReelsOne loads
            // "prefabs/MachineTypeDefinitions/ReelsOne"; a failed load returns null and retries on
            // the next access.
            if (_current == null || _current.name != SlotsEngine.Instance.machine.type.ToString())
            {
                string resourcePath = "prefabs/MachineTypeDefinitions/" + SlotsEngine.Instance.machine.type.ToString();

                MachineTypeDefinition mtd = Resources.Load(resourcePath, typeof(MachineTypeDefinition)) as MachineTypeDefinition;
                _current = mtd;
            }
            return _current;
        }
    }
}
