/*
 * A themed trough widget whose background is a child named Background when one exists, or else a
 * newly made default sprite. Its overlay uses the theme's trough sprite with an unfilled center
 * and is stretched over the background with 8-pixel insets on each side. The color theme is always
 * the Trough setting.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NiceTrough : NiceWidget
{	
	[HeaderTitle( "NICE" ,"TROUGH")]
	[SerializeField] string header; // Serialized to create header override in inspector
	
	public override UISprite background
	{
		get
		{
			// Resolved once and cached, because GetBackground may create a new sprite on each
			// call.
			if (_background == null)
			{
				_background = GetBackground();
			}
			
			return _background;
		}
	}
	private UISprite _background;
	
	/// <summary>
	/// Border settings for trough sprite.
	/// </summary>
	public BorderSettings troughBorderSettings = new BorderSettings(); 
	
	// Use this for initialization
	protected void Start ()
	{
		base.Start();
	}
	
	public override void UpdateColorTheme()
	{
		ApplyColorTheme(GameColorTheme.GameColorThemeSettings.Trough);
	}
	
	public override void OnSizeChange()
	{
		base.OnSizeChange();
	}
	
	public override void UpdateOverlay()
	{
		if(overlay)
		{
			SetOverlayTheme(overlay, GameColorTheme.GameColorThemeSettings.None);
			
			// The stretch is configured only on the first call; later calls reuse it as set.
			if (overlayStretch == null)
			{
				overlayStretch = overlay.transform.GetOrAddComponent<UIStretch>();
				overlayStretch.widgetContainer = background;
				overlayStretch.style = UIStretch.Style.Both;
				
				// Uses an 8-pixel inset on every side and a half-unit vertical offset.
				GameColorTheme.BorderSettings borderSettings = new GameColorTheme.BorderSettings(8, 8, 8, 8, new Vector3(0, 0.5f, 0));

				overlayStretch.pixelOffsets.top = borderSettings.top;
				overlayStretch.pixelOffsets.bottom = borderSettings.bottom;
				overlayStretch.pixelOffsets.left = borderSettings.left;
				overlayStretch.pixelOffsets.right = borderSettings.right;
				overlayStretch.transform.localPosition = borderSettings.positionOffset;
			}
		}

		base.UpdateOverlay();
	}
	
	protected override void SetOverlayTheme(UISprite overlaySprite, GameColorTheme.GameColorThemeSettings themeSetting)
	{
		ApplyGameColorTheme applyColorTheme = overlaySprite.GetOrAddComponent<ApplyGameColorTheme>();
		overlaySprite.spriteName = GameColorTheme.currentGameColorTheme.troughSpriteName;
		overlaySprite.fillCenter = false;	// Don't fill center, that would block the slider
		applyColorTheme.setSprite = false;	// We handle setting the sprite above
		// From UpdateOverlay this is always the None setting.
		applyColorTheme.applyColor = themeSetting;
		applyColorTheme.ApplyColorTheme();
	}
	
	/// <summary>
	/// Sets the color of NiceTrough
	/// </summary>
	public void SetColor(Color color)
	{
		base.SetColor(color);
	}
	
	/// <summary>
	/// Gets the background sprite and creates one if it doesn't exist.
	/// </summary>
	protected override UISprite GetBackground()
	{
		// The property calls this only while _background is null. In that case an existing
		// Background child with a UISprite is reused.
		if (!_background)
		{
			Transform backgroundTransform = transform.FindChild("Background");
			if (backgroundTransform)
			{
				UISprite background = backgroundTransform.GetComponent<UISprite>();
				if (background)
					return background;
			}
		}
		
		// Otherwise, including when the child lacks a UISprite, a default sprite is made. Null is
		// returned if that fails.
		GameObject bgSprite = MakeDefaultSprite(5, 470, 220);
		
		if (bgSprite == null)
		{
			Debug.LogError("Unable to make default sprite.");
			return null;
		}
		
		UISprite sprite = bgSprite.GetComponent<UISprite>();

		if (sprite == null)
			Debug.LogError("Unable to make window background.");

		return sprite;
	}
}
