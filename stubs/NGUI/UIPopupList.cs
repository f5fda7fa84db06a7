// Stand-in for NGUI's UIPopupList: a tap opens one tappable child per item; picking one selects it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public UILabel textLabel;
	public Color backgroundColor = Color.white;
	public Color highlightColor = new Color(152f / 255f, 1f, 55f / 255f, 1f);
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public Action<string> onItemPressed;

	[SerializeField] string mSelection;
	GameObject mChild;

	public bool isOpen { get { return mChild != null; } }

	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			SelectWithoutNotifying(value);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void SelectWithoutNotifying(string item)
	{
		// The label shows the item as given, whereas NGUI's popup can localize it first.
		mSelection = item;
		if (textLabel != null) textLabel.text = item;
	}

	public void SetLabelText(string text)
	{
		if (textLabel != null) textLabel.text = text;
	}

	public int GetSelectedIndex()
	{
		return items.IndexOf(mSelection);
	}

	public string GetItemsAsString()
	{
		return string.Join(", ", items.ToArray());
	}

	/// <summary>
	/// The list closes here only on another tap or a pick, whereas NGUI's also closes it when the
	/// popup loses selection.
	/// </summary>
	void OnClick()
	{
		if (mChild != null)
		{
			Close();
			return;
		}

		// Each item becomes a child named after it, with a collider, so it can be tapped.
		mChild = NGUITools.AddChild(gameObject);
		mChild.name = "Drop-down List";
		foreach (string item in items)
		{
			GameObject go = NGUITools.AddChild(mChild);
			go.name = item;
			go.AddComponent<BoxCollider>();
			go.AddComponent<UILabel>().text = item;
			string picked = item;
			UIEventListener.Get(go).onClick = delegate(GameObject sender) { Pick(picked); };
		}
	}

	void Pick(string item)
	{
		selection = item;
		if (onItemPressed != null) onItemPressed(item);
		Close();
	}

	void Close()
	{
		NGUITools.Destroy(mChild);
		mChild = null;
	}
}
