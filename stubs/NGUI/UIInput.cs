// Stand-in for NGUI's UIInput: keeps its text in the label; a tap selects it, the host types into it, Return while
// selected submits it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public bool selected = false;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	public string text
	{
		get { return (label != null) ? label.text : ""; }
		set { if (label != null) label.text = value; }
	}

	void OnClick()
	{
		selected = true;
	}

	void Update()
	{
		if (selected && Input.GetKeyDown(KeyCode.Return))
		{
			selected = false;
			GameObject receiver = (eventReceiver != null) ? eventReceiver : gameObject;
			if (!string.IsNullOrEmpty(functionName)) receiver.SendMessage(functionName, text, SendMessageOptions.DontRequireReceiver);
		}
	}
}
