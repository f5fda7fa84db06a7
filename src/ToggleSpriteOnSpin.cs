using UnityEngine;

// helper script to toggle a sprite off as well as on when the reels are spinning/not spinning
[RequireComponent(typeof(UISprite))]
public class ToggleSpriteOnSpin : MonoBehaviour
{
	private UISprite sprite;
	private bool toggled;
	private float originalAlpha = 1f;
	
	public float fadeInSpeed = 0.7f;
	public float fadeOutSpeed = 0.3f;
	
	public void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		
		sprite = this.gameObject.GetComponent(typeof(UISprite)) as UISprite;
		originalAlpha = sprite.color.a;
	}
	
	public void Update()
	{
	}
	
	public void OnSpinStarted(Notification notification)
	{
		TweenAlpha.Begin(sprite.gameObject, fadeOutSpeed, 0.0f);	
	}
	
	public void OnSpinEnded(Notification notification)
	{
		TweenAlpha.Begin(sprite.gameObject, fadeInSpeed, originalAlpha);
	}
}
