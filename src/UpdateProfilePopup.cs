/*
 * Clears the "changeProfile" preference to an empty string when the popup wakes.
 */
using UnityEngine;

public class UpdateProfilePopup : MonoBehaviour {
    void Awake()
    {
        PlayerPrefs.SetString("changeProfile", string.Empty);                        
    }
}
