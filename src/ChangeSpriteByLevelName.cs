using UnityEngine;

/// <summary>
/// This standalone script changes the sprite on this uisprite reference
/// based on the currently loaded machine.  This allows us to have a very 
/// generic object that reusable across games but immediately shows a relevant 
/// image based on the current machine.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class ChangeSpriteByLevelName : MonoBehaviour
{
	[System.Serializable]	// serialize so it appears in Inspector
	public class SpriteNameOverrideDef
	{
		public string levelName = "LevelName";
		public string spriteName = "sprite_alternate";
	}

	public SpriteNameOverrideDef[] spriteNameOverrides;
	UISprite sprite;

	public void Awake()
	{
		sprite = gameObject.GetComponent<UISprite>();

		// Trawl through the overides to find if this is an overriding level
		foreach (SpriteNameOverrideDef snod in spriteNameOverrides)
		{
			if (snod.levelName.ToLower() == LevelManager.currentLevelName.ToLower())
			{
				// Apply this override
				sprite.spriteName = snod.spriteName;
			}
		}
	}
}
