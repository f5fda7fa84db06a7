/*
 * A themed NGUI button that maps its ButtonStyle to a color theme setting and refits its collider
 * after size changes. Its background is the UIButton's tween target sprite, and a default sprite
 * is made when none is set. Setting a color directly switches the style to None and derives the
 * disabled and hover colors from that color.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(ButtonSounds))]
[RequireComponent(typeof(UIButtonScale))]
[RequireComponent(typeof(UIButton))]
[RequireComponent(typeof(BoxCollider))]
public class NiceButton : NiceWidget
{	
	[HeaderTitle( "NICE" ,"BUTTON")]
	[SerializeField] string header; // Serialized to create header override in inspector
	
	/// <summary>
	/// Changing this will update button sprites and colors.
	/// </summary>
	[EnumLabel("Button Style")] public ButtonStyle buttonStyle = ButtonStyle.Default;

	public override UISprite background
	{
		get
		{
			// Resolved once and then cached. GetBackground may create the sprite as a side effect.
			if (_background == null)
			{
				_background = GetBackground();
			}
			
			return _background;
		}
	}
	private UISprite _background;
	
	public UIButton button
	{
		get
		{
			if (!_button)
			{
				_button = GetComponent<UIButton>();
			}
			return _button;
		}
	}
	private UIButton _button;
	
	public enum ButtonStyle
	{
		[EnumLabel("None (Manual)")] None = 0,
		[EnumLabel("Default")] Default,
		[EnumLabel("Secondary")] Secondary,
		[EnumLabel("Important ($)")] Important,
		[EnumLabel("Subtle (Window Color)")] Subtle,
	}
	
	// Use this for initialization
	protected void Start ()
	{
		base.Start();
		
		ToggleLabel(useLabel);
	}
	
	public override void UpdateColorTheme()
	{
		GameColorTheme.GameColorThemeSettings themeSetting = GameColorTheme.GameColorThemeSettings.None;
		
		// None has no case, so it applies the None setting. Subtle borrows the Window setting.
		switch(buttonStyle)
		{
		case ButtonStyle.Default:
			themeSetting = GameColorTheme.GameColorThemeSettings.ButtonDefault;
			break;
		case ButtonStyle.Important:
			themeSetting = GameColorTheme.GameColorThemeSettings.ButtonImportant;
			break;
		case ButtonStyle.Secondary:
			themeSetting = GameColorTheme.GameColorThemeSettings.ButtonSecondary;
			break;
		case ButtonStyle.Subtle:
			themeSetting = GameColorTheme.GameColorThemeSettings.Window;
			break;
		}
		
		ApplyColorTheme(themeSetting);
	}
	
	public override void OnSizeChange()
	{
		base.OnSizeChange();
		// The collider is refit after the base class handles the size change.
		UpdateCollider();
	}
	
	public override void UpdateOverlay()
	{
		// The bevel overlay follows the current theme before the base class updates the overlay.
		useBevelOverlay = GameColorTheme.currentGameColorTheme.useButtonBevelOverlay;
		base.UpdateOverlay();
	}
	
	/// <summary>
	/// Sets NiceButton's color components using the given multiplier for its color.
	/// </summary>
	public void SetColor(float multValue)
	{
		// Scales RGB but keeps alpha. For example, multiplier 0.5 on (1, 0.8, 0.6, 1) gives (0.5,
		// 0.4, 0.3, 1).
		SetColor(new Color(background.color.r * multValue, background.color.g * multValue, background.color.b * multValue, background.color.a));
	}
		
	/// <summary>
	/// Sets NiceButton's color using ButtonStyle None.
	/// </summary>
	public void SetColor(Color color)
	{
		buttonStyle = ButtonStyle.None;
		button.defaultColor = color;
		// Disabled is 80% and hover 120% of the color. Color times float scales alpha too, so
		// these states also change transparency.
		button.disabledColor = color * 0.8f;
		button.hover = color * 1.2f;
		base.SetColor(color);
	}
	
	/// <summary>
	/// Gets the NiceButton's background UISprite
	/// </summary>
	protected override UISprite GetBackground()
	{
		if (!button.tweenTarget)
		{
			// Without a tween target, a default sprite is made and becomes the target, so later
			// calls reuse it.
			button.tweenTarget = MakeDefaultSprite(10, 180, 80);
			if (!button.tweenTarget)
				Debug.LogError("Unable to make default sprite.");
		}
		return button.tweenTarget.GetComponent<UISprite>();
	}
}
