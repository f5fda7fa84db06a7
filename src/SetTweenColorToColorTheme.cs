/*
 * Copies a color from the current level's theme into one end of a sibling TweenColor during Awake,
 * so the tween animates toward or from it.
 */
using UnityEngine;

[RequireComponent(typeof(TweenColor))]
public class SetTweenColorToColorTheme : MonoBehaviour 
{
	public enum FromOrTo
	{
		From,
		To
	}
	public FromOrTo fromOrTo;
	public ColorTheme colorToUse;
	[Tooltip("Use the alpha that is already defined in the TweenColor, ignore the alpha defined in the color theme")]
	public bool preserveAlpha;
	
	private TweenColor tween;
	
	void Awake()
	{
		tween = gameObject.GetComponent(typeof(TweenColor)) as TweenColor;
		
		// The color is read once in Awake, so later level changes are not picked up.
		Color matchColor;
		if (colorToUse == ColorTheme.ButtonColor)
		{
			matchColor = LevelManager.CurrentLevel.buttons;
		}
		else if (colorToUse == ColorTheme.BackgroundColor)
		{
			matchColor = LevelManager.CurrentLevel.background;
		}
		else if (colorToUse == ColorTheme.ReelColor)
		{
			matchColor = LevelManager.CurrentLevel.reelsBG;
		}
		else if (colorToUse == ColorTheme.MachineLevelColor)
		{
			matchColor = LevelManager.CurrentLevel.machineLevelColor;
		}
		else
		{
			// Any other theme choice yields magenta.
			matchColor = Color.magenta;
		}
		
		float alpha = matchColor.a;
		
		if (fromOrTo == FromOrTo.To)
		{
			// With preserveAlpha, only RGB comes from the theme and the tween's existing alpha is
			// kept.
			if (preserveAlpha)
				matchColor.a = tween.to.a;
			
			tween.to = matchColor;
		}
		else
		{
			if (preserveAlpha)
				matchColor.a = tween.from.a;
			tween.from = matchColor;
		}
	}
}
