/*
 * Registers in Awake after the base caches its components, and hides using the base settings when
 * OnLevelLoadingSoon arrives.
 */
using UnityEngine;

public class HideOrFadeOnLevelLoadingSoon : HideOrFadeBase 
{
	protected override void Awake()
	{
		base.Awake();
		
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
	}
	
	protected override void Hide()
	{
		base.Hide();
	}
	
	protected override void Show()
	{
		base.Show();
	}
	
	void OnLevelLoadingSoon()
	{
		Hide();
	}
}
