// Stand-in for NGUI's UISprite: keeps its atlas and sprite name; draws nothing.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[SerializeField] Type mType = Type.Simple;
	[SerializeField] bool mFillCenter = true;

	public bool invert = false;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	public Type type { get { return mType; } set { mType = value; } }

	public bool fillCenter { get { return mFillCenter; } set { mFillCenter = value; } }

	public Color setColorSkipCheck { set { mColor = value; } }

	public UIAtlas.Sprite GetAtlasSprite()
	{
		return (mAtlas != null) ? mAtlas.GetSprite(mSpriteName) : null;
	}
}
