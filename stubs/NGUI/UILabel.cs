// Stand-in for NGUI's UILabel: keeps its text and settings; draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mLineWidth = 0;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] bool mShrinkToFit = false;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;

	public int maxFontSize;

	/// <summary>
	/// A null text stays null here, whereas NGUI's UILabel stores an empty string instead.
	/// </summary>
	public string text { get { return mText; } set { mText = value; } }

	public int lineWidth { get { return mLineWidth; } set { mLineWidth = value; } }

	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }

	public bool multiLine { get { return mMaxLineCount != 1; } set { mMaxLineCount = value ? 0 : 1; } }

	public bool shrinkToFit { get { return mShrinkToFit; } set { mShrinkToFit = value; } }

	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }

	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }

	public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
}
