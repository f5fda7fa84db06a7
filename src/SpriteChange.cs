/*
 * Wraps one UISprite so callers can swap its atlas, tint or sprite name.
 */
using UnityEngine;

public class SpriteChange : MonoBehaviour
{
    public UISprite sprite;
    public bool makePixelPerfect = false;

    public void SetSprite(string mName)
    {
        // Only names found in the current atlas are applied; otherwise a warning is logged and the
        // old sprite stays, while pixel-perfect sizing runs either way.
        if (sprite.atlas.GetSprite(mName) != null)
        {
            sprite.name = mName;
            sprite.spriteName = mName;
        }
        else
        {
            Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + sprite.atlas.name + " Check to see if the correct atlas is being used");
        }

        if (makePixelPerfect) sprite.MakePixelPerfect();
    }

    public void SetAtlas(UIAtlas mAtlas)
    {
        sprite.atlas = mAtlas;
    }

    public void SetColor(Color color)
    {
        sprite.color = color;
    }
}
