/*
 * Calls MakePixelPerfect on this object's widget on Start, on each enable, or both, as the flags
 * choose, then sends the callWhenFinished message to eventReceiver when both are set. With
 * yieldFrame set, the resize waits one frame and the message one more.
 */
using System.Collections;
using UnityEngine;

public class MakePixelPerfectOnStart : MonoBehaviour
{
	public bool doOnStart = true;
	public bool doOnEnable = false;
	public bool yieldFrame = false;
	public GameObject eventReceiver;
	public string callWhenFinished = string.Empty;
	
	private UIWidget widget;
	
	private void Awake()
	{
		this.widget = gameObject.GetComponent<UIWidget>();
	}
	
	private void OnEnable()
	{
		if(doOnEnable)
		{
			DoPixelPerfect(yieldFrame);
		}
	}
	
	private void Start()
	{
		if(doOnStart)
		{
			DoPixelPerfect(yieldFrame);
		}
	}
	
	private void DoPixelPerfect(bool delay = false)
	{
		if(delay)
		{
			StartCoroutine(yieldPixelPerfect());
		}
		else
		{
			this.PixelPerfect();

			if(eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private IEnumerator yieldPixelPerfect()
	{
		// The first wait lets the rest of the widget's setup run before it is resized, and the
		// second sends the message one frame after the resize.
		yield return null;
		this.PixelPerfect();
		yield return null;

		if(eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void PixelPerfect()
	{
		if(this.widget == null)
		{
			Debug.LogWarning("No widget found to make pixel perfect");
			return;
		}
		this.widget.MakePixelPerfect();
	}
}
