/*
 * Draws an immediate-mode confirmation box while active is true. Yes calls
 * PlayerScore.Instance.ResetToDefaultLevel and clears active, and No only clears active, so the
 * box disappears on the next GUI pass. The skin is assigned on every OnGUI call, before the active
 * check.
 */
using UnityEngine;

/// <summary>
/// Debug confirm popup.
/// </summary>
public class DebugConfirmPopup : MonoBehaviour
{
    public GUISkin gs;
    public bool active;
    public Vector2 windowSize = new Vector2(300, 300);

    /// <summary>
    /// These styles are static, so all instances share them, and the last instance whose Awake runs
    /// decides the background texture size.
    /// </summary>
    static GUIStyle labelStyle = new GUIStyle();
    static GUIStyle backgroundStyle = new GUIStyle();

    static string message = "Reset Player Data?";

    void Awake()
    {
        labelStyle.normal.textColor = Color.white;
        // The texture takes its size from windowSize as it is when Awake runs, so later changes to
        // windowSize do not resize it.
        backgroundStyle.normal.background = new Texture2D((int)windowSize.x, (int)windowSize.y);
        backgroundStyle.normal.textColor = Color.black;
    }

    void OnGUI()
    {

        GUI.skin = gs;
        if (!active)
        {
            return;
        }

        // The area's corner sits one third of the way into the screen, and its size is 60% by 80%
        // of windowSize, which is 180 by 240 with the default 300 by 300.
        GUILayout.BeginArea(new Rect(Screen.width * 0.333f, Screen.height * 0.333f, windowSize.x * 0.6f, windowSize.y * 0.8f));


        GUI.color = Color.white;


        GUILayout.BeginHorizontal(backgroundStyle);
        GUILayout.Label("Do you want to reset Player Data?");
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal(backgroundStyle);

        GUI.color = Color.white;

        if (GUILayout.Button("Yes", GUILayout.Height(44)))
        {
            PlayerScore.Instance.ResetToDefaultLevel();
            active = false;
        }
        if (GUILayout.Button("No", GUILayout.Height(44)))
        {
            active = false;
        }

        GUILayout.EndHorizontal();

        GUILayout.EndArea();

    }
}
