/*
 * Disables the sibling UISprite at Start when GetAtlasSprite finds no entry, leaving the
 * GameObject itself active.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class HideIfSpriteDoesNotExist : MonoBehaviour 
{
	void Start() 
	{
		UISprite atlasSprite = GetComponent<UISprite>();
		UIAtlas.Sprite sprite = atlasSprite.GetAtlasSprite();
		if (sprite == null)
		{
			atlasSprite.enabled = false;
		}
	}
}
