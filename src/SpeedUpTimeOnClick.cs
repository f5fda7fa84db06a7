/*
 * Raises Time.timeScale from an NGUI button. OnClick style tweens currentTimeScale to timeScale
 * with GoKit over changeDuration, copying each step into Time.timeScale, once per instance.
 * WhilePressing sets timeScale on press and restores 1 shortly after release.
 */
using UnityEngine;
/// <summary>
/// Speed up time on click.
/// </summary>
public class SpeedUpTimeOnClick : MonoBehaviour 
{
	[Tooltip("TimeScale to change to")]
	public float timeScale = 8;
	
	[Tooltip("The gradual ramp up time (How long the time change will take to happen) - only applies to OnClick")]
	public float changeDuration = 0.08f;
	
	public TimeChangeStyle timeChangeStyle = TimeChangeStyle.OnClick;
	
	public enum TimeChangeStyle
	{
		OnClick,
		WhilePressing
	}
	public bool onlyActivateOncePerSession = false;
	/// <summary>
	/// Static, so shared by all instances; set on every enable, hiding opted-in buttons on any
	/// later enable.
	/// </summary>
	public static bool alreadyEnabledThisSession = false;
	
	
	private float m_currentTimeScale = 1;
	/// <summary>
	/// GoKit tweens this property by its name string, so renaming it breaks OnClick.
	/// </summary>
	public float currentTimeScale
	{
		get
		{
			return m_currentTimeScale;
		}
		
		set
		{
			m_currentTimeScale = value;
		}
	}
	
	bool clickedAlready;

	void OnEnable()
	{
		if(onlyActivateOncePerSession && alreadyEnabledThisSession)
		{
			NGUITools.SetActive(gameObject, false);
		}
		alreadyEnabledThisSession = true;
	}

	void OnClick()
	{
		if(timeChangeStyle != TimeChangeStyle.OnClick) return;
		// Only ever set true, so the tween runs once per instance.
		if(clickedAlready) return;
		clickedAlready = true;
		GoTweenConfig config = new GoTweenConfig().floatProp("currentTimeScale", timeScale, false).onUpdate(action=>
		{
			UpdateTimeScale();
		});
		Go.to(this, changeDuration, config);
	}

	void OnPress(bool isDown)
	{
		if(timeChangeStyle != TimeChangeStyle.WhilePressing) return;
		if(isDown)
		{
			Time.timeScale = timeScale;
		}
		else
		{
			// Drops a reset still pending from an earlier release.
			CancelInvoke();
			Invoke("ResetTimeScale", 0.01f);
		}
	}

	void ResetTimeScale()
	{
		Time.timeScale = 1;
	}

	void UpdateTimeScale()
	{
		Time.timeScale = m_currentTimeScale;
	}
}
