/*
 * Fades the start bar out and then deactivates it. CloseAnimation disables the collider, reverses
 * every alpha tween, and schedules ShutOff after the first tween's delay plus duration plus 0.05
 * seconds.
 */
using UnityEngine;
public class FreeSpinStartBar : MonoBehaviour
{
	public UILabel spinsStartLabel;
	public Collider buttonCollider;
	public TweenAlpha[] tweenAlphas = new TweenAlpha[0];

	void OnEnable()
	{
		buttonCollider.enabled = true;
	}

	public void CloseAnimation()
	{
		buttonCollider.enabled = false;
		// With no tweens assigned, the collider is disabled but the bar stays active.
		if(tweenAlphas.Length > 0)
		{
			for(int i = 0; i < tweenAlphas.Length; i++)
			{
				tweenAlphas[i].Play(false);
			}
			Invoke("ShutOff", tweenAlphas[0].delay +  tweenAlphas[0].duration + 0.05f);
		}
	}

	void ShutOff()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
}
