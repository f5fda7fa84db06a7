/*
 * Reads the last level name stored in PlayerPrefs under "LastLevelInEditor", returning an empty
 * string when none is stored.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LoadLastLevelInEditor : MonoBehaviour
{
    public static void SaveLastLevel(string levelName)
    {
    }
    public static string GetLastLevel()
    {
        return PlayerPrefs.GetString("LastLevelInEditor", string.Empty);
    }

}
