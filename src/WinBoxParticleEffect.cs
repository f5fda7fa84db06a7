/*
 * Replays a win-box effect each time a winning-line color notification arrives, using the current
 * flashing line's color from LinesManager. Awake caches components and registers the observer, so
 * notifications are only handled after Awake runs.
 */
using UnityEngine;

public class WinBoxParticleEffect : MonoBehaviour {

	[Tooltip("Use the current showing winning line color")]
	public bool useColor;

	ParticleSystem[] particleSystems;
	Color color = Color.white;
	OnDisableResetTweens resetTweens;
	[SerializeField] Animation animationToPlay;

	public void Awake()
	{
		resetTweens = GetComponent<OnDisableResetTweens>();
		// Includes a ParticleSystem on this object itself; the array is cached once, so systems
		// added later are ignored.
		particleSystems = transform.GetComponentsInChildren<ParticleSystem>();

		NotificationCenter.DefaultCenter.AddObserver( this, "OnWinningLineColorChange" );
	}

	public void OnWinningLineColorChange(Notification notification)
	{
		// Tweens restart only when the color actually changes, while the animation and particles
		// below replay on every notification.
		if(color != MonoSingleton <LinesManager>.Instance.GetLineColor(MonoSingleton <LinesManager>.Instance.GetCurrentFlashingLine()))
		{
			color = MonoSingleton <LinesManager>.Instance.GetLineColor(MonoSingleton <LinesManager>.Instance.GetCurrentFlashingLine());
			if (resetTweens)
			{
				resetTweens.ResetAndPlay();
			}
		}
		if (animationToPlay)
		{
			animationToPlay.Play();
		}
		
		if(useColor && particleSystems.Length > 0)
		{
			for (int i = 0; i < particleSystems.Length; i++) {
				// Clearing first drops particles already emitted in the old color before the new
				// start color applies.
				particleSystems[i].Clear();
				particleSystems[i].startColor = color;
				particleSystems[i].Play();
			}
		}
	} 
}
