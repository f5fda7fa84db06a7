/*
 * Fills one timeline entry with a feature name, its unlock level and an icon sprite; a null atlas
 * keeps the sprite's current atlas, and the sprite is then resized to its native pixel size.
 */
using UnityEngine;

public class TimelineItem : MonoBehaviour {

	public UILabel featureLabel;
	public UILabel levelLabel;
	public UISprite iconSprite;

	public void SetUp(string featureName, int unlockLevel, string spriteName, UIAtlas atlas = null) {
		featureLabel.text = featureName;
		levelLabel.text = unlockLevel.ToString();

		if (atlas != null) {
			iconSprite.atlas = atlas;
		}

		iconSprite.spriteName = spriteName;
		iconSprite.MakePixelPerfect();
	}
}
