/*
 * Holds a game's UI colours, sprite names, border insets, text styles, scratch-card textures and
 * atlases as an asset, and maps GameColorThemeSettings values to those entries. The active theme
 * is loaded lazily through currentGameColorTheme from an asset named after the game and cached in
 * a static field until FlushStatics clears it. GetColor serves fill colours, GetTextEffectColor
 * one colour of a text style, and GetTextColorSetting the whole style; each logs and falls back
 * for values it does not map.
 */
using UnityEngine;

[System.Serializable]
public class GameColorTheme : ScriptableObject {

	/// <summary>
	/// Not every value is handled by every lookup: TitleText, DescriptionText and Subtext are
	/// text-only, gradients, VIPWindow, VIPLight and the bevel overlays are colour-only, and None,
	/// SpecialOverlay and SpinButton reach the default branch of all three.
	/// </summary>
	public enum GameColorThemeSettings{
		None,
		ButtonDefault,
		ButtonImportant,
		Trough,
		Window,
		WindowBackground,
		VIP,
		VIPBackground,
		VIPWindow,
		VIPLight,
		ButtonBevelOverlay,
		WindowBevelOverlay,
		SpecialOverlay,
		PlayerExprienceBar,
		SpinButton,
		ButtonSecondary,
		TitleText,
		DescriptionText,
		Subtext,
		WindowGradientTop,
		WindowGradientBottom,
	}

	[System.NonSerialized]
	private static GameColorTheme _currentGameColorTheme;

	public static GameColorTheme currentGameColorTheme {
		get {
			// A failed load leaves the field null, so every later read tries the load again.
			if (_currentGameColorTheme == null){
				_currentGameColorTheme = LoadGameColorTheme(App.Config.gamePathName);
			}
			return _currentGameColorTheme;
		}
	}
	
	/// <summary>
	/// GetSpriteSuffix turns "Default" into an empty string and returns any other value, such as
	/// "_gold", unchanged.
	/// </summary>
	[SerializeField][Popup("Default", "_gold")]
	private string spriteSuffix = "Default";
	
	public string GetSpriteSuffix() {
		if (spriteSuffix == "Default") return string.Empty;
		return spriteSuffix;
	}
	
	[Header("Buttons")]
	public Color buttonDefault = new Color(0.04f, 1,0.58f);
	public TextColorSetting buttonDefaultText;

	public Color buttonSecondary = new Color(0, 1,1);
	public TextColorSetting buttonSecondaryText;

	public Color buttonImportant = new Color(0,1,1);
	public TextColorSetting buttonImportantText;

	public string buttonSpriteName = "sliced_btn_fill_bg";

	public bool useButtonBevelOverlay = true;
	public string buttonBevelOverlaySprite = "sliced_btn_overlay";
	/// <summary>
	/// Private and without SerializeField, so Unity does not serialize it and it stays white;
	/// GetColor returns it for ButtonBevelOverlay.
	/// </summary>
	Color buttonBevelOverlay = Color.white;
	
	public BorderSettings buttonFillAdjust;
	public BorderSettings buttonOverlayBorder;
	
	public Color trough = Color.white;
	[Header("Window")]
	public TextColorSetting titleText;
	public TextColorSetting descriptionText;
	public TextColorSetting subtext;
	public string troughSpriteName = "box_trough";
	
	public Color windowTop = new Color(0.05f, 0.23f, 0.29f);
	public Color windowBottom = new Color(0.2f, 0.43f, 0.49f);
	/// <summary>
	/// Hidden in the inspector but still serialized; GetColor returns it for Window, apart from the
	/// windowTop and windowBottom gradient pair.
	/// </summary>
	[HideInInspector]
	public Color windowSolid = new Color(0, 0.13f, 0.16f);
	[HideInInspector]
	public Color windowBackground = new Color(0, 0, 0, 0.5f);
	public string windowSpriteName = "sliced_window_fill_bg";
	public bool useBevelOverlayOnWindow = true;
	public string windowBevelOverlaySprite = "button_white03_overlay";
	/// <summary>
	/// Like buttonBevelOverlay, unserialized and white; returned for WindowBevelOverlay.
	/// </summary>
	Color windowBevelOverlay = Color.white;

	public BorderSettings windowOverlayBorder;
	
	[Header("Scratch card:")]
	public Texture ScratchCardTexture;
	public Texture ScratchLayerTexture;
	
	[Header("VIP")]
	public Color VIP = new Color(0.46f, 0.149f, 0.717f, 1);
	public Color VIPBackground = new Color(0.46f, 0.149f, 0.717f, 1);
	public Color VIPWindow = new Color(0.46f, 0.149f, 0.717f, 1);
	public Color VIPLight = new Color(0.46f, 0.149f, 0.717f, 1);
	
	[Header("Misc")]
	public Color playerXPFill = new Color(0, 1, 0.56f);
	
	[Header("Atlases")]
	public UIAtlas gameLogos;
	public UIAtlas avatarsAtlas;
	
	/// <summary>
	/// Unmapped values log a warning and yield white, so a missing case shows up as white rather
	/// than failing.
	/// </summary>
	public Color GetColor(GameColorThemeSettings colorSetting){
		switch(colorSetting){
			case GameColorThemeSettings.ButtonDefault:				return buttonDefault;
			case GameColorThemeSettings.ButtonSecondary:			return buttonSecondary;
			case GameColorThemeSettings.ButtonImportant:			return buttonImportant;
			case GameColorThemeSettings.Trough:			 			return trough;
			case GameColorThemeSettings.Window:			 			return windowSolid;
			case GameColorThemeSettings.WindowGradientTop:			return windowTop;
			case GameColorThemeSettings.WindowGradientBottom:		return windowBottom;
			case GameColorThemeSettings.WindowBackground:			return windowBackground;
			case GameColorThemeSettings.VIP:			 			return VIP;
			case GameColorThemeSettings.VIPBackground:				return VIPBackground;
			case GameColorThemeSettings.VIPWindow:					return VIPWindow;
			case GameColorThemeSettings.VIPLight:					return VIPLight;
			case GameColorThemeSettings.ButtonBevelOverlay:			return buttonBevelOverlay;
			case GameColorThemeSettings.WindowBevelOverlay:			return windowBevelOverlay;
			case GameColorThemeSettings.PlayerExprienceBar:			return playerXPFill;
			default:		
				Debug.LogWarning("Color not implemented? GameColorThemeSettings." + colorSetting.ToString());
				return Color.white;
		}
	}

	/// <summary>
	/// With getEffectColor false this returns the style's text colour, otherwise its effect colour;
	/// Trough uses descriptionText, and Window, WindowBackground, VIP and VIPBackground use
	/// titleText. For example ButtonImportant with true returns buttonImportantText.effectColor.
	/// </summary>
	public Color GetTextEffectColor(GameColorThemeSettings colorSetting, bool getEffectColor = false){
		switch(colorSetting){
			case GameColorThemeSettings.ButtonDefault:			return getEffectColor ? buttonDefaultText.effectColor : buttonDefaultText.color;
			case GameColorThemeSettings.ButtonSecondary:		return getEffectColor ? buttonSecondaryText.effectColor : buttonSecondaryText.color;
			case GameColorThemeSettings.ButtonImportant:		return getEffectColor ? buttonImportantText.effectColor : buttonImportantText.color;
			case GameColorThemeSettings.Trough:			 		return getEffectColor ? descriptionText.effectColor : descriptionText.color;
			case GameColorThemeSettings.Window:			 		return getEffectColor ? titleText.effectColor : titleText.color;
			case GameColorThemeSettings.WindowBackground:		return getEffectColor ? titleText.effectColor : titleText.color;
			case GameColorThemeSettings.VIP:			 		return getEffectColor ? titleText.effectColor : titleText.color;
			case GameColorThemeSettings.VIPBackground:			return getEffectColor ? titleText.effectColor : titleText.color;
			case GameColorThemeSettings.TitleText:				return getEffectColor ? titleText.effectColor : titleText.color;
			case GameColorThemeSettings.DescriptionText:		return getEffectColor ? descriptionText.effectColor : descriptionText.color;
			case GameColorThemeSettings.Subtext:				return getEffectColor ? subtext.effectColor : subtext.color;
			default:		
				Debug.LogWarning("Text Effect Color not implemented? GameColorThemeSettings." + colorSetting.ToString());
				return Color.white;
		}
	}

	/// <summary>
	/// Returns the whole style; its mapping differs from GetTextEffectColor for WindowBackground
	/// (subtext) and for VIP and VIPBackground (descriptionText), and unmapped values log and fall
	/// back to titleText.
	/// </summary>
	public TextColorSetting GetTextColorSetting(GameColorThemeSettings colorSetting){
		switch(colorSetting){
			case GameColorThemeSettings.ButtonDefault:			return buttonDefaultText;
			case GameColorThemeSettings.ButtonSecondary:		return buttonSecondaryText;
			case GameColorThemeSettings.ButtonImportant:		return buttonImportantText;
			case GameColorThemeSettings.Trough:			 		return descriptionText;
			case GameColorThemeSettings.Window:			 		return titleText;
			case GameColorThemeSettings.WindowBackground:		return subtext;
			case GameColorThemeSettings.VIP:			 		return descriptionText;
			case GameColorThemeSettings.VIPBackground:			return descriptionText;
			case GameColorThemeSettings.TitleText:				return titleText;
			case GameColorThemeSettings.DescriptionText:		return descriptionText;
			case GameColorThemeSettings.Subtext:				return subtext;
			default:		
				Debug.Log("Warning: Text setting not implemented for GameColorThemeSettings." + colorSetting.ToString());
				return titleText;
		}
	}
	
	public static GameColorTheme LoadGameColorTheme(string gameName){
		// The name "Umbrella" is replaced by App.Config.gamePathName before the asset name is
		// built.
		if(gameName == "Umbrella") gameName = App.Config.gamePathName;
		// This writes the static cache directly, so loading another game's theme also changes what
		// currentGameColorTheme returns; game "Foo" loads "ColorTheme_Foo".
		_currentGameColorTheme = SlotsResources.Load<GameColorTheme>("ColorTheme_" + gameName, ".asset", true);
		if(_currentGameColorTheme == null){
            Debug.LogWarning("Color theme not found: game/" + gameName + "/ColorTheme_" + gameName);
        }
		return _currentGameColorTheme;
	}
	
	/// <summary>
	/// Clearing the cache makes the next currentGameColorTheme read load the asset again.
	/// </summary>
	public static void FlushStatics(){
		_currentGameColorTheme = null;
	}

	[System.Serializable]
	public class BorderSettings{
		[Tooltip("Number of pixels to offset from left")]
		public int left = 2;
		[Tooltip("Number of pixels to offset from right")]
		public int right = 2;
		[Tooltip("Number of pixels to offset from top")]
		public int top = 2;
		[Tooltip("Number of pixels to offset from bottom")]
		public int bottom = 2;
		public Vector3 positionOffset = new Vector3(0,0,0);
		
		public BorderSettings(int borderLeft, int borderRight, int borderTop, int borderBottom, Vector3 borderPositionOffset){
			left = borderLeft;
			right = borderRight;
			top = borderTop;
			bottom = borderBottom;
			positionOffset = borderPositionOffset;
		}
	}

	[System.Serializable]
	public class TextColorSetting{
		public Color color = Color.white;
		public UILabel.Effect effect;
		public Color effectColor = new Color(0.25f,0.25f,0.25f,0.25f);
		public Vector2 effectDistance = new Vector2(1,1);
		public int maxFontScale;
	}
}
