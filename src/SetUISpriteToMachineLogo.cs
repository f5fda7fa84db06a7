/*
 * Shows a machine's logo sprite, named after the machine, from the sprite's own atlas or from the
 * current game theme's logo atlas. Awake and OnEnable can each set it to the current level when
 * flagged, and SetLogoToMachine can also be called with any name.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class SetUISpriteToMachineLogo : MonoBehaviour 
{
    public bool setToCurrentMachineOnAwake;
    public bool setToCurrentMachineOnEnable;
    public bool isTitle;

    private UISprite sprite;
    private string titlePath = "_title";

    private void Awake()
    {
        sprite = gameObject.GetComponent<UISprite>();
        if (sprite.atlas == null)
        {
            sprite.atlas = GameColorTheme.currentGameColorTheme.gameLogos;
        }
        if (!setToCurrentMachineOnAwake)
        {
            return;
        }

        if (LevelManager.CurrentLevel != null && LevelManager.CurrentLevel.levelName != string.Empty)
        {
            SetLogoToMachine(LevelManager.CurrentLevel.levelName);
        }
    }

    private void OnEnable()
    {
        // Shows the sprite again on every enable, undoing any earlier hide caused by a missing
        // logo.
        EnableSprite( true );
		
        if (!setToCurrentMachineOnEnable)
        {
            return;
        }
        
		if (LevelManager.CurrentLevel != null && LevelManager.CurrentLevel.levelName != string.Empty)
        {
            // With isTitle the name gets "_title" appended, so Reef becomes Reef_title; the Awake
            // path never appends it.
            SetLogoToMachine(LevelManager.CurrentLevel.levelName + ( isTitle ? titlePath : string.Empty ) );
        }
    }

    public void SetLogoToMachine(string machineName)
    {
        if (!sprite)
        {
            sprite = gameObject.GetComponent<UISprite>();
        }
        // A name missing from the atlas hides the sprite, but the name is still assigned.
        if (sprite.atlas != null && sprite.atlas.GetSprite(machineName) == null)
        {
            EnableSprite(false);
        }
        sprite.spriteName = machineName;
    }

    private void EnableSprite(bool isEnabled)
    {
        if (sprite == null)
            return;

        sprite.enabled = isEnabled;
    }
}
