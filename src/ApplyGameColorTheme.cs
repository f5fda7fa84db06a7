/*
 * Colors NGUI widgets on its GameObject from the active GameColorTheme, running in Awake and,
 * because of ExecuteInEditMode, in the editor as well. ApplyColorTheme reads the theme through
 * CurrentTheme, which refreshes the cached currentTheme from the static
 * GameColorTheme.currentGameColorTheme. It then styles one target: a UILabel gets text settings
 * and the method returns. Otherwise a UIWidget gets a solid color or a two-color gradient and,
 * with setSprite, a themed sprite and bevel overlay layout. A UIButton on the same object then
 * gets default, disabled, hover and pressed tints derived from the main color.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ApplyGameColorTheme : MonoBehaviour
{
	[Tooltip("Apply this color to widgets and text on this GameObject")]
	public GameColorTheme.GameColorThemeSettings applyColor;
	[Tooltip("Multiply the color by this value, use this to get a brighter or darker shader of the color")]
	public float colorMultiply = 1;

	[Tooltip("Use the alpha that is already defined on the sprite or widget, ignore the alpha defined in the color theme")]
	public bool preserveAlpha;

	[Tooltip("If unchecked, will get max font size from text settings rather than what is on the label")]
	public bool preserveMaxFontSize;
	
	[Tooltip("Sets the sprite to the appropriate sprite (button, window) when possible")]
	public bool setSprite;
	
	[Tooltip("Use a secondary color and apply as a gradient. Set to None to disable gradients (default)")]
	public GameColorTheme.GameColorThemeSettings gradientColor;
	public UIWidget.E_Direction gradientDirection = UIWidget.E_Direction.Right;
	[Tooltip("Multiply the gradient color by this value, use this to get a brighter or darker shader of the gradient")]
	public float gradientColorMultiply = 1;

    /// <summary>
    /// UIStretch found on this GameObject, looked up only when a bevel overlay is applied; it stays
    /// null if there is none, so the lookup repeats on each such call.
    /// </summary>
    private UIStretch overlayStretch;

    private GameColorTheme currentTheme;
    /// <summary>
    /// The getter re-reads the static current theme into currentTheme on every access, so
    /// ApplyColorTheme must read CurrentTheme before it uses the currentTheme field; a value given
    /// to the setter is replaced at the next get.
    /// </summary>
    public GameColorTheme CurrentTheme
    {
        get
        {
            this.currentTheme = GameColorTheme.currentGameColorTheme;
            return this.currentTheme;
        }
        set
        {
            this.currentTheme = value;
        }
    }

	/// <summary>
	/// Last sprite name this component assigned, so an unchanged themed name is not assigned again.
	/// </summary>
	private string lastSpriteUsed = string.Empty; 

	void Awake()
	{
		ApplyColorTheme();
	}

	public void ApplyColorTheme()
	{
        if (!this.enabled)
        {
            return;
        }
			
		// Besides the null check, this read loads currentTheme, which every step below uses
		// directly.
		if (CurrentTheme == null)
		{
			Debug.LogWarning("No current color theme for " + gameObject.name + " in game " + App.Config.gamePathName);
			return;
		}

        if (this.applyColor == GameColorTheme.GameColorThemeSettings.None)
        {
            return;
        }

		bool setGradient = gradientColor != GameColorTheme.GameColorThemeSettings.None;


		// A label takes precedence over every other target: after its styling the method returns,
		// so it never receives widget, sprite or button styling.
		UILabel lbl = gameObject.GetComponent<UILabel>();
		if (lbl)
		{
			// A null text setting for this slot leaves the label unchanged, but the method still
			// returns after this block.
			GameColorTheme.TextColorSetting textSettings = this.currentTheme.GetTextColorSetting(applyColor);
			if (textSettings != null)
            {
                Color color = textSettings.color;
                color = new Color(color.r * colorMultiply , color.g * colorMultiply, color.b * colorMultiply, this.preserveAlpha ? lbl.alpha : color.a) ;
                lbl.color = color;
                // The effect color is multiplied as a whole Color, so colorMultiply also scales
                // its alpha here.
                lbl.effectColor = (textSettings.effectColor * colorMultiply);
                lbl.effectDistance = textSettings.effectDistance;
                lbl.effectStyle = textSettings.effect;
                if (!this.preserveMaxFontSize)
                {
                    lbl.maxFontSize = textSettings.maxFontScale;
                }

                if (setGradient)
                {
                    lbl.BeGradient = UIWidget.E_Check.No;
                    // On labels the gradient end comes from the theme's text effect color for
                    // gradientColor, not from GetColor as on widgets.
                    Color colorEnd = this.currentTheme.GetTextEffectColor(this.gradientColor, false);
                    colorEnd = new Color(colorEnd.r * gradientColorMultiply, colorEnd.g * gradientColorMultiply, colorEnd.b * gradientColorMultiply, this.preserveAlpha ? lbl.alpha : colorEnd.a);
                    // color01 takes the start color and color takes the end, so the label's main
                    // color ends up as the gradient end.
                    lbl.color01 = color;
                    lbl.color = colorEnd;
                }
            }

			return;
		}

		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if (widget)
		{
			// Example: theme color (0.5, 0.4, 0.2, 0.8) with colorMultiply 1.2 becomes (0.6, 0.48,
			// 0.24, 0.8), or keeps the widget's own alpha when preserveAlpha is set.
			Color color = this.currentTheme.GetColor(applyColor);
            color = new Color(color.r * colorMultiply, color.g * colorMultiply, color.b * colorMultiply, this.preserveAlpha ? widget.alpha : color.a);
			if (!setGradient)
			{
				widget.color = color;
			}
			else
			{
				widget.BeGradient = UIWidget.E_Check.No;
				Color colorEnd = this.currentTheme.GetColor(gradientColor);
				colorEnd = new Color(colorEnd.r * gradientColorMultiply, colorEnd.g * gradientColorMultiply, colorEnd.b * gradientColorMultiply, this.preserveAlpha ? widget.alpha: colorEnd.a);
				widget.color01 = color;
				widget.color = colorEnd;
			}

			if (setSprite)
			{
				string spriteName = string.Empty;
                GameColorTheme.BorderSettings overlayBorder = null;
                bool overlayEnabled = false;
                // Button-like and VIP slots map to the theme's button sprite and window-like slots
                // to its window sprite; the two bevel overlay slots also supply a border and an
                // enable flag. Any other slot leaves spriteName empty, so no sprite is assigned.
                switch(applyColor)
				{
                    case GameColorTheme.GameColorThemeSettings.ButtonDefault:
                        spriteName = this.currentTheme.buttonSpriteName;
                        break;
					case GameColorTheme.GameColorThemeSettings.ButtonImportant:
						spriteName = this.currentTheme.buttonSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.ButtonSecondary:
						spriteName = this.currentTheme.buttonSpriteName;
						break;
                    case GameColorTheme.GameColorThemeSettings.Trough:
                    case GameColorTheme.GameColorThemeSettings.Window:
					case GameColorTheme.GameColorThemeSettings.WindowBackground:
					case GameColorTheme.GameColorThemeSettings.VIPBackground:
					case GameColorTheme.GameColorThemeSettings.WindowGradientTop:
					case GameColorTheme.GameColorThemeSettings.WindowGradientBottom:
						spriteName = this.currentTheme.windowSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.VIP:
						spriteName = this.currentTheme.buttonSpriteName;
						break;
                    case GameColorTheme.GameColorThemeSettings.ButtonBevelOverlay:
                        spriteName = this.currentTheme.buttonBevelOverlaySprite;
                        overlayBorder = GameColorTheme.currentGameColorTheme.buttonOverlayBorder;
                        overlayEnabled = GameColorTheme.currentGameColorTheme.useButtonBevelOverlay;
                        break;
                    case GameColorTheme.GameColorThemeSettings.WindowBevelOverlay:
                        spriteName = this.currentTheme.windowBevelOverlaySprite;
                        overlayBorder = GameColorTheme.currentGameColorTheme.windowOverlayBorder;
                        overlayEnabled = GameColorTheme.currentGameColorTheme.useBevelOverlayOnWindow;
                        break;
				}

				// setSprite needs a UISprite; any other widget type logs an error and returns
				// before the button step.
				UISprite sprite = widget as UISprite;
				if (!sprite)
				{
					Debug.LogError("No sprite!!!");
					return;
				}




                // An empty name keeps whatever sprite is already there.
                if (spriteName != string.Empty && spriteName != this.lastSpriteUsed)
                {
                    this.lastSpriteUsed = spriteName;
                    sprite.spriteName = spriteName;
                }

                //we need to deal with the overlay what to scale correctly on the fill sprite that stretches
                //the width of this widget
                if (overlayBorder != null)
                {
                    if (this.overlayStretch == null)
                    {
                        this.overlayStretch = this.transform.GetComponent<UIStretch>();
                    }
                    
                    // Without a UIStretch that has a widget container the method returns here,
                    // leaving the sprite's enabled state and fillCenter untouched and skipping the
                    // button step.
                    if (this.overlayStretch == null || this.overlayStretch.widgetContainer == null)
                        return;

                    // The overlay sprite is shown only when the theme enables that bevel overlay;
                    // its stretch then follows the container widget inset by the border's pixel
                    // offsets, and the transform moves to the border's position offset.
                    sprite.enabled = overlayEnabled;
                    this.overlayStretch.style = UIStretch.Style.BasedOnWidgetContainer;
                    if (overlayBorder != null)
                    {
                        this.overlayStretch.pixelOffsets.top = overlayBorder.top;
                        this.overlayStretch.pixelOffsets.bottom = overlayBorder.bottom;
                        this.overlayStretch.pixelOffsets.left = overlayBorder.left;
                        this.overlayStretch.pixelOffsets.right = overlayBorder.right;
                        this.transform.localPosition = overlayBorder.positionOffset;
                    }
                    // An overlay draws only its border, while non-overlay themed sprites get their
                    // center filled.
                    sprite.fillCenter = false;
                }
                else
                {
                    sprite.fillCenter = true;
                }
            }
		}

		// Runs for widgets and for objects with no widget, but not after a label or after any
		// early return above.
		UIButton button = gameObject.GetComponent<UIButton>();
		if (button)
		{
			Color baseColor = this.currentTheme.GetColor(applyColor);
            baseColor = new Color(baseColor.r * colorMultiply, baseColor.g * colorMultiply, baseColor.b * colorMultiply, this.preserveAlpha ? 1.0f : baseColor.a);
			// Multiplying a Color by a float scales all four channels, so base (0.4, 0.6, 0.8, 1)
			// gives disabled (0.2, 0.3, 0.4, 0.5) before alpha is reset to 1 under preserveAlpha;
			// hover and pressed likewise scale alpha, to 1.25 and 1.5 for an opaque base.
			Color disabledColor = baseColor * 0.5f;
            disabledColor = new Color(disabledColor.r, disabledColor.g, disabledColor.b, this.preserveAlpha ? 1.0f : disabledColor.a);

			button.defaultColor = baseColor;
			button.disabledColor = disabledColor;
			button.hover = baseColor * 1.25f;
			button.pressed = baseColor * 1.5f;
		}


	}

    /// <summary>
    /// Scales only red, green and blue and keeps alpha, unlike multiplying the Color by the float
    /// directly.
    /// </summary>
    public Color MultiplyColor(Color color, float multiplier)
    {
        color = new Color(color.r * multiplier, color.g * multiplier, color.b * multiplier, color.a);
        return color;
    }
}
