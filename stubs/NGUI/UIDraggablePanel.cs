// Stand-in for NGUI's UIDraggablePanel: keeps its drag settings and momentum; drags nothing.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = Vector3.one;
	public float momentumAmount = 35f;
	public bool repositionClipping = false;
	public Vector3 currentMomentum = Vector3.zero;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	// Content bounds are not known here, so the panel just stops where it is.
	public void ResetPosition()
	{
		currentMomentum = Vector3.zero;
	}
}
