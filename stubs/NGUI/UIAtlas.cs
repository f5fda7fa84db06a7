// Stand-in for NGUI's UIAtlas: a list of named sprites, with an optional replacement atlas.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unity Bug";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	[SerializeField] Material material;
	[SerializeField] List<Sprite> sprites = new List<Sprite>();
	[SerializeField] UIAtlas mReplacement;

	/// <summary>
	/// Only this atlas itself is refused as its replacement, whereas NGUI also clears a replacement
	/// that already points back here.
	/// </summary>
	public UIAtlas replacement { get { return mReplacement; } set { mReplacement = (value == this) ? null : value; } }

	public List<Sprite> spriteList
	{
		get { return (mReplacement != null) ? mReplacement.spriteList : sprites; }
		set { if (mReplacement != null) mReplacement.spriteList = value; else sprites = value; }
	}

	public Material spriteMaterial
	{
		get { return (mReplacement != null) ? mReplacement.spriteMaterial : material; }
		set { if (mReplacement != null) mReplacement.spriteMaterial = value; else material = value; }
	}

	public Texture texture
	{
		get { Material mat = spriteMaterial; return (mat != null) ? mat.mainTexture : null; }
	}

	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (Sprite s in spriteList)
		{
			if (s.name == name) return s;
		}
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		return GetListOfSprites(null);
	}

	public BetterList<string> GetListOfSprites(string match)
	{
		BetterList<string> list = new BetterList<string>();
		foreach (Sprite s in spriteList)
		{
			if (string.IsNullOrEmpty(match) || s.name.ToLower().Contains(match.ToLower())) list.Add(s.name);
		}
		return list;
	}

	/// <summary>
	/// Does nothing here, whereas NGUI's refreshes the sprites and labels that use this atlas.
	/// </summary>
	public void MarkAsDirty() { }
}
