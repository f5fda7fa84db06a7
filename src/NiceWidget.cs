/*
 * Base for NGUI widgets built from a background sprite, an optional bevel overlay sprite, an
 * optional label and a box collider, keeping their size and color themes in step. Subclasses
 * supply the background by overriding the background property and extend OnCreated, OnSizeChange,
 * UpdateOverlay and UpdateColorTheme. On Start the serialized size is taken from the background's
 * scale, OnSizeChange resizes the background and overlay, the theme is applied, and OnCreated runs
 * once per object, guarded by the serialized initializedInEditor flag. Overlay and label children
 * are found by name or created from defaults, and their colors go through ApplyGameColorTheme
 * components added on demand.
 */
using System;
using UnityEngine;

/// <summary>
/// Base GUI widget, uses colors based on GameColorThemeSettings
/// 
/// </summary>
[ExecuteInEditMode]
public abstract class NiceWidget : MonoBehaviour
{
	//general
	[SerializeField]
	[HeaderTitle("NICE", "WIDGET")]
	string header2;

	BoxCollider _boxCollider;
	[HideInInspector]
	public virtual UISprite background { get { return null; } }

    /// <summary>
    /// Each read fetches the ApplyGameColorTheme on the background's transform and adds one if it
    /// is missing; it is null when there is no background.
    /// </summary>
    public ApplyGameColorTheme backgroundApplyColorTheme { get 
    {
	    if(background)
	    	return background.transform.GetOrAddComponent<ApplyGameColorTheme>();
	    return null; 
    }}
	/// <summary>
	/// Cached lookup of the BoxCollider on this object; the lookup is repeated on each read while
	/// none is found.
	/// </summary>
	public BoxCollider boxCollider {get{
			if(!_boxCollider)
				_boxCollider = GetComponent<BoxCollider>();
			return _boxCollider;
		}}

	[HideInInspector]
	[SerializeField]
	UISprite _overlay;
	/// <summary>
	/// Built by GetOverlay on first read; since GetOverlay returns null when useBevelOverlay is
	/// off, every later read retries.
	/// </summary>
	public UISprite overlay {get{
			if(_overlay == null)
				_overlay = GetOverlay();
			return _overlay;
		}}
	
	/// <summary>
	/// Set once by SetOverlayTheme, so the overlay is stretched to the background only the first
	/// time a theme is applied.
	/// </summary>
	protected UIStretch overlayStretch;

	//optional label
	[SerializeField]
	public bool useLabel;
	public UILabel label;
	
	UILabel _label;

	public ApplyGameColorTheme labelApplyColorTheme { get
	{
		if (label)
			return label.transform.GetOrAddComponent<ApplyGameColorTheme>();
		return null;
	}}

	[HideInInspector]
	[SerializeField]
	public bool initializedInEditor;
	
	[SerializeField]
	public Vector2 size = Vector2.one;  // should also reflect the size of the background
	
	[Tooltip("Use an additional sprite to create an uncolorized beveled look")]
	public bool useBevelOverlay = true;

    //border settings
	[Serializable]
	public class BorderSettings : UnityEngine.Object
	{
		[Tooltip("Number of pixels to offset from top")]
		public int top = 50;
		[Tooltip("Number of pixels to offset from bottom")]
		public int bottom = 10;
		[Tooltip("Number of pixels to offset from left")]
		public int left = 10;
		[Tooltip("Number of pixels to offset from right")]
		public int right = 10;
	}
	
	protected void Start()
	{
		if (background == null)
			Debug.LogError("Error, no background found, not supported (yet)");
		// The background's scale wins over the serialized size; a background scaled (300, 80, 1)
		// makes size (300, 80) before OnSizeChange pushes it back out.
		if(size != new Vector2(background.transform.localScale.x, background.transform.localScale.y))
			size = background.transform.localScale;
		OnSizeChange();

        // Leaving here skips the theme update, OnCreated and the initializedInEditor flag when a
        // bevel overlay is wanted but could not be found or made.
        if (useBevelOverlay && overlay == null)
        {
            Debug.LogError("Overlay error");
            return;
        }

		UpdateColorTheme();

		if(!initializedInEditor)
			OnCreated();

		initializedInEditor = true;
	}

	protected virtual void OnCreated(){
	}

	/// <summary>
	/// Background must be sized before the overlay is updated, since the overlay is stretched to
	/// fit the background.
	/// </summary>
	public virtual  void OnSizeChange()
	{
		UpdateBackgroundSize();
		UpdateOverlay();
	}
	protected void ApplyColorTheme(GameColorTheme.GameColorThemeSettings theme)
	{
		ApplyColorThemeBackground(theme);
		ApplyColorThemeLabel(theme);
	}

	protected void ApplyColorThemeBackground(GameColorTheme.GameColorThemeSettings theme)
	{
		if (backgroundApplyColorTheme)
		{
			backgroundApplyColorTheme.applyColor= theme;
			backgroundApplyColorTheme.ApplyColorTheme();
		}
	}

	protected void ApplyColorThemeLabel(GameColorTheme.GameColorThemeSettings theme)
	{
		if (labelApplyColorTheme)
		{
			labelApplyColorTheme.applyColor = theme;
			labelApplyColorTheme.ApplyColorTheme();
		}
	}

	public void UpdateBackgroundSize()
	{
		if (background)
		{
			background.transform.localPosition = new Vector3(0,0, background.transform.localPosition.z);
			// The background is centred on the widget, keeping only its z offset, and scaled
			// straight from size.
			background.transform.localScale = size;
		}
	}
	
	public virtual void UpdateOverlay()
	{
        if (overlay)
        {
			// The overlay object is shown or hidden to match useBevelOverlay.
			NGUITools.SetActive(overlay.gameObject, useBevelOverlay);
            if (!useBevelOverlay)
                return;
        }
	}

	protected void UpdateCollider()
	{
		boxCollider.center = new Vector3(0,0, boxCollider.center.z);
		// The collider is centred and 4 units larger than size on each axis, keeping its depth; a
		// size of (200, 64) gives a collider of (204, 68).
		boxCollider.size = new Vector3(size.x+4, size.y+4, boxCollider.size.z);
	}

	protected void SetupColorTheme()
	{
	}

	public virtual void UpdateColorTheme(){
	}

	protected virtual UISprite GetBackground()
	{
		return null;
	}


	/// <summary>
	/// Returns null when the bevel is off or there is no background. It reuses a child named
	/// Overlay with a UISprite, else adds a new child with one. The sprite is sliced without its
	/// centre so only the border shows, shares the background's atlas and sits two depth steps
	/// above it.
	/// </summary>
	protected UISprite GetOverlay(){
		if (!useBevelOverlay)
		    return null;

		if (!background)
		{
			Debug.LogError("Error, no background");
			return null;
		}
		
		UISprite sprite = null;
		var tform = transform.FindChild("Overlay");
		if(tform != null)
	    {
			sprite = tform.GetComponent<UISprite>();
			SetOverlayTheme(sprite, GameColorTheme.GameColorThemeSettings.ButtonBevelOverlay);
		}

		if(sprite == null)
		{
			var got = NGUITools.AddChild(gameObject);
			got.name = "Overlay";
			tform = got.transform;
			sprite = got.AddComponent<UISprite>();
			SetOverlayTheme(sprite, GameColorTheme.GameColorThemeSettings.ButtonBevelOverlay);
		}

		if(sprite == null)
		{
			Debug.LogError("No sprite found or created, something went horribly wrong", gameObject);
			return null;
		}
		sprite.type = UISprite.Type.Sliced;
		sprite.fillCenter = false;
		sprite.atlas = background.atlas;
		sprite.depth = background.depth+2;
		
		return sprite;
	}

	/// <summary>
	/// Marks the theme component to set the sprite, applies the given theme setting, and on the
	/// first call with a background stretches the overlay to the background on both axes.
	/// </summary>
	protected virtual void SetOverlayTheme(UISprite overlaySprite, GameColorTheme.GameColorThemeSettings themeSetting)
    {
        var apply = overlaySprite.GetOrAddComponent<ApplyGameColorTheme>();
		apply.setSprite = true;
		apply.applyColor = themeSetting;

	    if (overlayStretch == null && background != null)
	    {
	        overlayStretch = overlaySprite.transform.GetOrAddComponent<UIStretch>();
	        overlayStretch.widgetContainer = background;
	        overlayStretch.style = UIStretch.Style.Both;
	    }

	    apply.ApplyColorTheme();
	}

	/// <summary>
	/// Adds a child from the DefaultBackgroundSprite prefab in Resources, named Background, with
	/// the given depth and an x and y scale; the defaults give depth 10 and 200 by 64.
	/// </summary>
	protected GameObject MakeDefaultSprite(int defaultDepth = 10, float scaleX = 200, float scaleY = 64){
		var prefab = Resources.Load ("prefabs/DefaultBackgroundSprite") as GameObject;
		var child = NGUITools.AddChild(gameObject, prefab);
		child.GetComponent<UISprite>().depth = defaultDepth;
		child.transform.localScale = new Vector3(scaleX, scaleY, 1);
		child.name = "Background";
		return child;
	}

	protected void SetColor(Color color)
	{
	
		// Setting the theme to None and applying it first leaves the raw color below as the last
		// value written to the background.
		backgroundApplyColorTheme.applyColor = GameColorTheme.GameColorThemeSettings.None;
		backgroundApplyColorTheme.ApplyColorTheme();
		background.color = color;
	}
	
	/// <summary>
	/// Prefers a direct child named Label with a UILabel, then falls back to the first UILabel
	/// found by GetComponentInChildren.
	/// </summary>
	UILabel FindLabel(){
		UILabel found = null;
		
		var tf = transform.Find("Label");
		if(tf != null){
			found = tf.GetComponent<UILabel>();
		}
		
		
		if(!found){
			found = GetComponentInChildren<UILabel>();
		}
		return found;
	}
	
	/// <summary>
	/// Reuses an existing label or adds one from the DefaultLabel prefab, keeping the prefab's
	/// scale, then renames it, sets its text and moves it 10 units toward the camera in z; each
	/// call moves it again.
	/// </summary>
	UILabel InstantiateLabel(string labelText = "Button"){
		UILabel found = FindLabel();
		
		if(found == null)
		{
			var prefab = Resources.Load("prefabs/DefaultLabel") as GameObject;
			var child = NGUITools.AddChild(gameObject,prefab);
			child.transform.localScale= prefab.transform.localScale;
			found = child.GetComponent<UILabel>();		
		}
		
		found.name = "Label";
		found.text = labelText;
		
		found.transform.localPosition = new Vector3(found.transform.localPosition.x, found.transform.localPosition.y, found.transform.localPosition.z-10f);

		return found;
	}

	/// <summary>
	/// The parameter hides the useLabel field, which is left unchanged. Hiding only deactivates an
	/// existing label; showing reactivates it or creates a new one nudged 2 units down, then
	/// reapplies the color theme.
	/// </summary>
	public virtual void ToggleLabel(bool useLabel)
	{
		if(label == null)
			label = FindLabel();

		if(!useLabel && label != null){
			NGUITools.SetActive(label.gameObject, false);
		}
		else if(useLabel)
		{
			if(!label)
			{
				label = InstantiateLabel("Button");
				label.transform.localPosition = new Vector3(label.transform.localPosition.x, label.transform.localPosition.y-2, label.transform.localPosition.z);
			}
			else
			{	
				NGUITools.SetActive(label.gameObject, true);
			}

			UpdateColorTheme();
		}
	}
}
