/*
 * Copies a game-wide theme color, scaled by colorMultiply, into the from or to end of a sibling
 * TweenColor during Awake.
 */
using UnityEngine;

[RequireComponent(typeof(TweenColor))]
public class SetTweenColorToGameColorTheme : MonoBehaviour 
{
	public enum FromOrTo
	{
		From,
		To
	}
	public FromOrTo fromOrTo;
	public GameColorTheme.GameColorThemeSettings colorToUse;
	[Tooltip("Use the alpha that is already defined in the TweenColor, ignore the alpha defined in the color theme")]
	public bool preserveAlpha;
	
	private TweenColor tween;
	
	[Tooltip("Multiply the color by this value, use this to get a brighter or darker shader of the color")]
	public float	colorMultiply = 1.0f;
	
	void Awake()
	{
		tween = gameObject.GetComponent(typeof(TweenColor)) as TweenColor;
		
		Color matchColor = GameColorTheme.currentGameColorTheme.GetColor(colorToUse);
		
		float alpha = matchColor.a;
		//apply the color multipler
		matchColor = new Color(matchColor.r * colorMultiply,  matchColor.g * colorMultiply, matchColor.b * colorMultiply, matchColor.a);
		
		if (fromOrTo == FromOrTo.To)
		{
			// preserveAlpha keeps the tween's own alpha instead of the theme's.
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
