// Stand-in for NGUI's UIStretch: keeps its settings; stretches nothing.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public enum Style
	{
		None,
		Horizontal,
		Vertical,
		Both,
		BasedOnHeight,
		FillKeepingRatio,
		FitInternalKeepingRatio,
		BasedOnWidgetContainer,
	}

	[System.Serializable]
	public class PixelOffsets
	{
		public float left;
		public float right;
		public float top;
		public float bottom;
	}

	public Style style = Style.None;
	public UIWidget widgetContainer;
	public PixelOffsets pixelOffsets = new PixelOffsets();
}
