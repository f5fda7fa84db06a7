/*
 * One dot of the carousel path. Switching it on is deferred with Invoke; when the call fires, the
 * menu recentres on the dot and its lit sprite is shown. For the arrow dot it also adds a timed
 * arrow and tells the menu that the last dot has been reached. Switching off hides the lit sprite
 * at once.
 */
using UnityEngine;

public class MainMenuCarouselPathDot : MonoBehaviour
{
	public TweenScale dotToggleTweenScale;
	public UISprite dotNormal;
	public UISprite dotToggleOn;

	public GameObject dotArrow;
	private bool showArrow;
    private bool recentreOnDot;
	
	
	public float disableArrowTime = 5f;
	
	[HideInInspector]
	public GameObject mainParent;
    private bool tweenScaleDot = true;
	
	public void togglePathDot(bool toggleOn, float delay = 0.0f, bool arrow = false, bool tweenScale = true, bool recentre = true)
	{
		if(toggleOn)
		{
			// The options are kept in fields for the invoked method, so a second call made before
			// the first fires overwrites them for both.
			showArrow = arrow;
			tweenScaleDot = tweenScale;
            recentreOnDot = recentre;
			Invoke("setActiveToggleOn", delay);
		}
		else
		{
			NGUITools.SetActive(dotToggleOn.gameObject, false);
		}
	}
	
	private void setActiveToggleOn()
	{
        if (recentreOnDot)
        {
            MonoSingleton<MenuFlatDraggable>.Instance.centerOnTarget.RecenterOnGameObject(dotToggleOn.gameObject);
        }
        NGUITools.SetActive(dotToggleOn.gameObject, true);
		dotToggleTweenScale.enabled = tweenScaleDot;
		if(showArrow && mainParent.activeSelf)
			addArrowToShow();
		
		if(showArrow)
			MonoSingleton<MenuFlatDraggable>.Instance.OnLastDotReached();
	}
	
	public void addArrowToShow()
	{
		GameObject clone = NGUITools.AddChild(this.gameObject, dotArrow);
		DisableSelfTimer selfTimer= clone.GetComponentInChildren<DisableSelfTimer>();
		selfTimer.time = disableArrowTime;
		
	}
}
