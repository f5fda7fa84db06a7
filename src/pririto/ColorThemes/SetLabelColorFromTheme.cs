/*
 * Colours a label's text and its effect from the current level's theme, but only outside the game
 * scene. Awake turns each of the two theme choices into a level colour, scales it by its own
 * multiplier and applies it when that part is switched on.
 */
using UnityEngine;

namespace pririto.ColorThemes
{
    public class SetLabelColorFromTheme : MonoBehaviour
    {
        public ColorTheme fontColor;
        public bool applyFontColor = true;
        public float fontColorMultiply = 1.0f;

        public bool applyEffectColor = true;
        public ColorTheme effectColor = ColorTheme.BackgroundColor;
        public float effectColorMultiply = 1.0f;	
	
        public void Awake()
        {
            // If we're not in the game we want default theme color that can only be modified in scenes that are not game.
            if (Game.currentScene == Game.GameScenes.game) return;

            UILabel label = gameObject.GetComponent(typeof(UILabel)) as UILabel;

            Color color;
            if (applyFontColor)
            {
                if (fontColor == ColorTheme.ButtonColor)
                {
                    color = LevelManager.CurrentLevel.buttons;
                }
                else if (fontColor == ColorTheme.BackgroundColor)
                {
                    color = LevelManager.CurrentLevel.background;
                }
                else if (fontColor == ColorTheme.ReelColor)
                {
                    color = LevelManager.CurrentLevel.reelsBG;
                }
                else
                {
                    // Only the button, background and reel themes are handled here; any other
                    // choice shows as magenta.
                    color = Color.magenta;
                }
                // The three-argument Color sets alpha to 1, so the theme alpha is dropped; a
                // multiplier of 0.5 turns (0.8, 0.6, 0.4) into (0.4, 0.3, 0.2).
                label.color = new Color(color.r * fontColorMultiply, color.g * fontColorMultiply, color.b * fontColorMultiply);
            }
            if (applyEffectColor)
            {
                if (effectColor == ColorTheme.ButtonColor)
                {
                    color = LevelManager.CurrentLevel.buttons;
                }
                else if (effectColor == ColorTheme.BackgroundColor)
                {
                    color = LevelManager.CurrentLevel.background;
                }
                else if (effectColor == ColorTheme.ReelColor)
                {
                    color = LevelManager.CurrentLevel.reelsBG;
                }
                else
                {
                    color = Color.magenta;
                }
                // The effect colour follows the same rules with its own theme choice and
                // multiplier, and its alpha is also 1.
                label.effectColor = new Color(color.r * effectColorMultiply, color.g * effectColorMultiply, color.b * effectColorMultiply);
            }
        }
    }
}
