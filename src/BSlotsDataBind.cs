/*
 * Fills this object's UILabel with a value looked up from SlotsApp.Data by key, index and inner
 * index whenever the object is enabled or Refresh is called, then optionally sends a named message
 * to a chosen receiver object.
 */
using UnityEngine;

public class BSlotsDataBind : MonoBehaviour
{
	public string key;

	public string index;

	public string innerIndex;

	public GameObject eventReceiver;

	public string callWhenFinished;

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}

	private void OnEnable()
	{
		this.bindData();
	}

	public void Refresh()
	{
		this.bindData();
	}

	private void bindData()
	{
		// Nothing is bound, and no message is sent, until the data exists.
		if (SlotsApp.Data == null)
		{
			return;
		}
		string dataForKey = SlotsApp.Data.getDataForKey(this.key, this.index, this.innerIndex);
		UILabel component = base.gameObject.GetComponent<UILabel>();
		component.text = dataForKey;
		GameObject gameObject = (this.eventReceiver != null) ? this.eventReceiver : base.gameObject;
		if (!string.IsNullOrEmpty(this.callWhenFinished))
		{
			gameObject.SendMessage(this.callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Update()
	{
	}
}
