/*
 * Swaps a UISprite to a theme-specific variant named by the base sprite name plus the current
 * theme's suffix, falling back to the base name.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
public class SetSpriteToGameColorThemeSuffix : MonoBehaviour 
{

	public string baseSpriteName = string.Empty;

	// Use this for initialization
	void Start () 
	{
        // The base name is captured only in the editor outside play mode and only while empty; at
        // runtime it must already be set.
        if (Application.isEditor && !Application.isPlaying && this.baseSpriteName == string.Empty)
        {
            UISprite sprite = base.GetComponent<UISprite>();
            this.baseSpriteName = sprite.spriteName;
        }

        this.Refresh();
	}

    public void Refresh()
    {
        UISprite sprite = base.GetComponent<UISprite>();
        string modifiedSpriteName = this.baseSpriteName + GameColorTheme.currentGameColorTheme.GetSpriteSuffix();
        // The suffixed name is used when the atlas has it, else the base name; if neither exists
        // the sprite is left unchanged and an error is logged.
        if (sprite.atlas.GetSprite(modifiedSpriteName) != null)
        {
            sprite.spriteName = modifiedSpriteName;
        }
        else if(sprite.atlas.GetSprite(this.baseSpriteName) != null)
        {
            sprite.spriteName = this.baseSpriteName;
        }
        else
        {
            Debug.LogError("Sprites: '" + modifiedSpriteName + "' & '" + this.baseSpriteName + "' not found in atlas " + sprite.atlas.name);
        }
    }


}
