using UnityEngine;

[RequireComponent(typeof(TweenScale))]
[ExecuteInEditMode]
public class ExpandingWildTileTween : MonoBehaviour 
{
	public UISprite symbolSprite = null;

	//-----------------------------------------

	void Start ()
	{
		TweenScale scaleTween = GetComponent<TweenScale>();
		
		float xWidth = transform.localScale.x;
		float yWidth = transform.localScale.y;

		if (!symbolSprite)
		{
			return;
		}

		// find our sprite to get width and height for the animation
		UIAtlas.Sprite tileSprite = symbolSprite.GetAtlasSprite();

		if (tileSprite != null)
		{
			xWidth = tileSprite.inner.width;
			yWidth = tileSprite.inner.height;
		}
		
		transform.localScale = new Vector3 (xWidth, yWidth, transform.localScale.z);	// this is our "start" size
		scaleTween.from = transform.localScale;
		scaleTween.to = new Vector3 (xWidth, yWidth*3.0f, transform.localScale.z);		// this is our "end" size
	}

	//-----------------------------------------
}
