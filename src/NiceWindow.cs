/*
 * Window built on NiceWidget: it finds or creates a child sprite named Background, themes it with
 * a top to bottom window gradient, uses the window bevel overlay theme and resizes its required
 * BoxCollider whenever the size changes.
 */
using UnityEngine;


/// <summary>
/// Nice window.
/// this is a window scaffold, a generic script to setup
/// a gui window using color themes
/// 
/// </summary>
[ExecuteInEditMode]
[RequireComponent (typeof(BoxCollider))]
public class NiceWindow : NiceWidget
{
	//button general
	[HeaderTitle("NICE", "WINDOW")]
	[SerializeField]
	string header;
	
	UISprite _background;
	/// <summary>
	/// GetBackground runs only while no background is cached, so a found or created sprite is
	/// reused afterwards.
	/// </summary>
	public override UISprite background {get{
			if(_background == null)
				_background = GetBackground();
			return _background;
		}}
	protected void Start () {
		base.Start();
	}
	
	protected override void OnCreated(){
		base.OnCreated();
	}

	public override void UpdateColorTheme()
	{
		if (backgroundApplyColorTheme)
		{
			// The background gets a two color gradient and the label a single window color.
			backgroundApplyColorTheme.applyColor = GameColorTheme.GameColorThemeSettings.WindowGradientTop;
			backgroundApplyColorTheme.gradientColor = GameColorTheme.GameColorThemeSettings.WindowGradientBottom;
			backgroundApplyColorTheme.ApplyColorTheme();	
		}

		if (labelApplyColorTheme)
		{
			labelApplyColorTheme.applyColor = GameColorTheme.GameColorThemeSettings.Window;
			labelApplyColorTheme.ApplyColorTheme();
		}
	}

	public override void OnSizeChange()
	{
		base.OnSizeChange();
		UpdateCollider();
		// After UpdateCollider sizes the collider, its centre is pushed to z 2 while x and y stay
		// centred.
		boxCollider.center = new Vector3(boxCollider.center.x, boxCollider.center.y, 2);

		if (background)
		{
		}

	}

	
	public override void UpdateOverlay()
	{
		if (overlay)
		{
			// The overlay is rethemed with the window bevel setting before the base method shows
			// or hides it.
			SetOverlayTheme(overlay, GameColorTheme.GameColorThemeSettings.WindowBevelOverlay);
		}
		
		base.UpdateOverlay();
	}

	/// <summary>
	/// Makes the protected base SetColor callable from outside the window.
	/// </summary>
	public void SetColor(Color color)
	{

		base.SetColor(color);
	}
	


	/// <summary>
	/// Uses an existing child named Background holding a UISprite; otherwise it makes a default
	/// background at depth 3, scaled 500 by 400, and logs an error and returns null if no sprite
	/// results.
	/// </summary>
	protected override UISprite GetBackground()
	{
		if (_background == null)
		{
			var tform = transform.FindChild("Background");
			if (tform != null)
			{
				var _sprite = tform.GetComponent<UISprite>();
				if (_sprite != null)
				{
					return _sprite;
				}
			}
		}
		var defaultSpriteGo = MakeDefaultSprite(3,500,400);
		if (defaultSpriteGo == null)
		{
			Debug.LogError("Unable to make default sprite.");
			return null;
		}

		var defaultSprite = defaultSpriteGo.GetComponent<UISprite>();
		if (defaultSprite == null)
		{
			Debug.LogError("Unable to make window background.");
			return null;
		}
		return defaultSprite;
	}
}
