/*
 * Sets the NGUI UIRoot's manualHeight whenever the saved layout repositions or the component is
 * enabled. With scaleToFitAspect set, adjustAspect raises the base height when the screen is
 * narrower than baseAspectRatio. Otherwise the fixed landscape or portrait base height is used.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("UISavedLayouts/UI Saved Layout UIRoot")]
[RequireComponent(typeof(UIRoot))]
public class UISavedLayoutUIRoot : UISavedLayout
{
	private UIRoot _uiRoot; 
	/// <summary>
	/// Looks up the UIRoot lazily and caches it, so the first call after enabling still works even
	/// if Awake has not run yet.
	/// </summary>
	private UIRoot uiRoot 
	{
		get 
		{
			if(_uiRoot == null)
			{
                _uiRoot = GetComponent<UIRoot>();
			}
			return _uiRoot; 
		}
	}

	public Vector2 baseAspectRatio = new Vector2(3f, 2f);

	public int landscapeBaseHeight = 480;
	public int portraitBaseHeight = 480;

	public bool scaleToFitAspect = true;

  protected override void Awake ()
	{	
		base.Awake();
	}

	protected void Update () 
	{
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		if (!enabled) return;
		
		base.Reposition(layout);
		if(uiRoot != null && scaleToFitAspect)  
		    adjustAspect(); 
	    else if (uiRoot != null && !scaleToFitAspect)
		{
			if(layout == UISavedLayoutType.Landscape) uiRoot.manualHeight = landscapeBaseHeight;
			else uiRoot.manualHeight = portraitBaseHeight;
		}
	}
	
	protected override void OnEnable()
	{
        adjustAspect(); 
		base.OnEnable();
	}

	private void adjustAspect()
	{
		float screenX = Screen.width;
		float screenY = Screen.height;
        float height = 0;

		// A square screen counts as landscape. For landscape, the screen is compared with the 3:2
		// base. A 1024x768 screen gives 0.75 > 0.667, so the height is 3/1024 / (2/768) * 480 =
		// 540.
		if (Screen.width >= Screen.height)
		{
			if(screenY/screenX > baseAspectRatio.y/baseAspectRatio.x)
			{
				height = baseAspectRatio.x / (Screen.width) / ( baseAspectRatio.y / (Screen.height) ) * (float)landscapeBaseHeight;
			}
			else
			{
				height = (float)landscapeBaseHeight;
			}
		}
		else
		{
			if(screenX/screenY > baseAspectRatio.y/baseAspectRatio.x)
			{
				height = (float)portraitBaseHeight;
			}
			else
			{									
				height = baseAspectRatio.y / (Screen.width) / ( baseAspectRatio.x / (Screen.height) ) * (float)portraitBaseHeight;
			}
		}

		uiRoot.manualHeight = (int)height;
	}
}
