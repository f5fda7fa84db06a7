/*
 * Shows a level's decal and optional title sprite, and on click switches the game to that level.
 * SetLevel stores the name and picks sprites named after it. The title appears only when the logo
 * atlas holds a sprite named level plus _title. A click adds the engine's overlay, asks
 * LevelManager to move to the stored level with a 1.5 second delay, hides the spin controls and
 * posts OnLevelLoadingSoon.
 */
using System.Collections;
using UnityEngine;

public class InGameLoadLevel : MonoBehaviour
{
    public UISprite titleSprite;
    public UISprite decal;
    public UIAtlas gameLogosAtlas;
    private string levelName = string.Empty;
    public void SetLevel(string level)
    {
        this.levelName = level;
        if (this.decal != null)
        {
            this.decal.spriteName = level;
            this.decal.MakePixelPerfect();
        }

        if (this.titleSprite != null)
        {
            // For level "x" the title sprite is "x_title"; a missing atlas counts as not found and
            // hides the title.
            if (atlasContains(level + "_title"))
            {
                this.titleSprite.spriteName = level + "_title";
                this.titleSprite.MakePixelPerfect();
                NGUITools.SetActive(this.titleSprite.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(this.titleSprite.gameObject, false);
            }
        }
    }

    private bool atlasContains(string spriteName)
    {
        if (gameLogosAtlas == null)
        {
            return false;
        }
        return this.gameLogosAtlas.GetListOfSprites(spriteName).size > 0;
    }

    private void OnClick()
    {
        this.PlaySelectedMachine();
    }

    private void PlaySelectedMachine()
    {
        // Nothing happens until SetLevel has stored a name.
        if (string.IsNullOrEmpty(this.levelName))
        {
            return;
        }
        LevelManager instance = LevelManager.Instance;
        if (instance == null)
        {
            Debug.LogError("Cannot switch machines when starting the game scene in editor, start from the main menu first");
            return;
        }
        MonoSingletonSelfGenerating<SlotsEngine>.Instance.AddOverlay();
        instance.loadLevelDelay = 1.5f;
        instance.SetCurrentLevel(this.levelName, true);
        instance.StartTransitionToLevel();

        MonoSingleton<GameControlUI>.Instance.HideSpinControls();

        Hashtable table = new Hashtable();
        NotificationCenter.DefaultCenter.PostNotification(this, "OnLevelLoadingSoon", table);
    }
}
