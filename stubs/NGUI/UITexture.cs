// Stand-in for NGUI's UITexture: keeps its texture, material and UV rect; draws nothing.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Material mMat;
	[SerializeField] Texture mTexture;
	[SerializeField] Shader mShader;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public Material material { get { return mMat; } set { mMat = value; } }

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public Shader shader { get { return mShader; } set { mShader = value; } }

	public Rect uvRect { get { return mRect; } set { mRect = value; } }
}
