/*
 * Scales a sprite along the slider's axis as the slider moves, mapping the slider fraction into a
 * min–max range. The range is the default limits unless per-game settings are on. In that case, if
 * the current game appears in an entry's name list, that entry's limits are used; the entry is
 * chosen once in Awake. Horizontal sliders change the x scale; any other direction changes y.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class SliderSpriteLimits : MonoBehaviour
{
	public UISprite sprite;
	[Header("Note: X/Y = Min/Max")]
	public Vector2 limits = new Vector2(0f, 1f);
    UISlider slider;
    public bool applyOnlyOnSpecificGames = false;
    [System.Serializable]
    public class SpecificGameSettings {
        public Vector2 limits = new Vector2(0f, 1f);
        public GlobalGameNames.GameNames[] gameNames = new GlobalGameNames.GameNames[0];
    }
    public SpecificGameSettings[] specificSettings;

    /// <summary>
    /// -1 means no per-game entry matched; if several entries match, the last one wins.
    /// </summary>
    int gameSpecific = -1;

    void Awake()
    {
        slider = GetComponent<UISlider>();
        slider.onValueChange += OnSliderValueChange;

        if (applyOnlyOnSpecificGames && specificSettings != null)
        {
            for (int i = 0; i < specificSettings.Length; i++)
            {
                for (int j = 0; j < specificSettings[i].gameNames.Length; j++)
                {
                    if (specificSettings[i].gameNames[j] == SlotsApp.getGame())
                    {
                        gameSpecific = i;
                    }
                }
            }
        }
    }

    float SpriteLengthFromPercent(float p)
    {
        if (applyOnlyOnSpecificGames && gameSpecific > -1)
        {
            // Linear map: with limits (0.2, 0.8), p = 0.5 gives 0.5 × 0.6 + 0.2 = 0.5, and p = 0
            // gives 0.2.
            return p * (specificSettings[gameSpecific].limits.y - specificSettings[gameSpecific].limits.x) + specificSettings[gameSpecific].limits.x;
        }
        else
        {
            return p * (limits.y - limits.x) + limits.x;
        }
    }

    /// <summary>
    /// Inverse of SpriteLengthFromPercent: with limits (0.2, 0.8), a length of 0.8 gives 1.
    /// </summary>
    float SpriteLenghtFromValue(float s)
    {
        if (applyOnlyOnSpecificGames && gameSpecific > -1)
        {
            return (s - specificSettings[gameSpecific].limits.x) / (specificSettings[gameSpecific].limits.y - specificSettings[gameSpecific].limits.x);
        }
        else
        {
            return (s - limits.x) / (limits.y - limits.x);
        }
    }
	
	void OnSliderValueChange(float p)
	{
		Vector3 newScale = sprite.transform.localScale;
		newScale.x = (slider.direction == UISlider.Direction.Horizontal) ? SpriteLengthFromPercent(p) : newScale.x;
		newScale.y = (slider.direction == UISlider.Direction.Horizontal) ? newScale.y : SpriteLengthFromPercent(p);
		sprite.transform.localScale = newScale;
	}

    void OnDestroy()
    {
        // Unsubscribing keeps the slider from calling back into a destroyed component.
        slider.onValueChange -= OnSliderValueChange;
    }
}
