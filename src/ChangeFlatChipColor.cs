/*
 * Maps a colour index to a flat-coin sprite name and applies it through the inherited SetSprite.
 */
using UnityEngine;

public class ChangeFlatChipColor : SpriteChange
{
    public string GetColor(int colorIndex)
    {
        string spriteName = string.Empty;
        // Indices 0 to 5 pick the plain, blue, red, purple, black and yellow sprites; any other
        // index leaves the name empty.
        switch (colorIndex)
        {
            case 0:
                spriteName = "Sprite_CoinLayingFlat";
                break;
            case 1:
                spriteName = "Sprite_CoinLayingFlat_blue";
                break;
            case 2:
                spriteName = "Sprite_CoinLayingFlat_red";
                break;
            case 3:
                spriteName = "Sprite_CoinLayingFlat_purple";
                break;
            case 4:
                spriteName = "Sprite_CoinLayingFlat_black";
                break;
            case 5:
                spriteName = "Sprite_CoinLayingFlat_yellow";
                break;
        }
        return spriteName;
    }

    public void ChangeColor(int colorIndex)
    {
        // SetSprite checks the name against the atlas before applying it.
        SetSprite(GetColor(colorIndex));
    }
}
