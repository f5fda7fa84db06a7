/*
 * Immediate-mode overlay, drawn while activate is true, that lists every level from LevelManager
 * as a button, three per row, and highlights the current one. Pressing a button closes the
 * overlay, makes that level current and reloads the running scene.
 */
using UnityEngine;

public class DebugMachineSelector : MonoBehaviour
{
    private static GUIStyle labelStyle = new GUIStyle();
    private static GUIStyle backgroundStyle = new GUIStyle();

    public Vector2 scrollPosition;

    private Vector2 windowSize;

    public bool activate = false;
    public GUISkin guiSkin;

    void Awake()
    {
        windowSize = new Vector2(Screen.width, Screen.height);
        labelStyle.normal.textColor = Color.green;
        backgroundStyle.normal.background = new Texture2D((int)(Screen.width * 0.5), (int)(Screen.height * 0.8));
    }

    public void OnGUI()
    {
        GUI.skin = guiSkin;

        if (!activate)
        {
            return;
        }

        GUI.color = new Color(0.1f, 0.1f, 0.1f, 1f);
        GUILayout.BeginArea(new Rect(Screen.width * 0.2f, Screen.height * 0.1f, windowSize.x * 0.6f, windowSize.y * 0.8f));

        GUILayout.BeginHorizontal(backgroundStyle);
        GUI.color = Color.cyan;
        if (GUILayout.Button("X", GUILayout.Width(44), GUILayout.Height(33)))
        {
            activate = false;
        }

        scrollPosition = GUILayout.BeginScrollView(scrollPosition);
        GUILayout.Label("__ Quick Load Machine __");
        GUILayout.BeginHorizontal();
        for (int i = 0; i < LevelManager.Instance.levels.Length; i++)
        {
            // Ending and reopening the row at every multiple of 3 starts a new row, so 7 levels
            // give rows of 3, 3 and 1. At i = 0 it only closes the empty row opened just above.
            if (i % 3 == 0)
            {
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
            }

            // The lighter tint marks the level that is current now.
            GUI.color = (LevelManager.Instance.levels[i].levelName == LevelManager.currentLevelName)
                ? new Color(0.8f, 0.9f, 1f)
                : new Color(0.3f, 0.9f, 1f);

            if (GUILayout.Button(LevelManager.Instance.levels[i].levelName, GUILayout.Height(44)))
            {
                Debug.Log("Loading level " + LevelManager.Instance.levels[i].levelName);
                activate = false;
                LevelAtlasLoader.loadedFromMenu = true;
                LevelManager.Instance.SetCurrentLevel(LevelManager.Instance.levels[i], true);
                // Reloads the scene that is loaded now, by index, after the new level has been
                // set.
                SLCWrapper.LoadLevel(Application.loadedLevel);
            }
        }

        GUILayout.EndHorizontal();
        GUILayout.EndScrollView();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();

    }
}
