/*
 * Looks up the current level's definition by name and writes its machine level color into the from
 * or to end of the sibling TweenColor on Awake.
 */
using UnityEngine;

[RequireComponent(typeof(TweenColor))]
public class SetTweenColorToMachineLevelColor : MonoBehaviour 
{
	public enum FromOrTo
	{
		From,
		To
	}
	public FromOrTo fromOrTo;
	
	[Tooltip("Use the alpha that is already defined in the TweenColor, ignore the alpha defined in the color theme")]
	public bool preserveAlpha;
	
	private TweenColor tween;
	
	[Tooltip("Multiply the color by this value, use this to get a brighter or darker shader of the color")]
	public float	colorMultiply = 1.0f;
	
	void Awake()
	{
		LevelDefinition myLevelDef = LevelManager.getLevelDefinition(LevelManager.CurrentLevel.levelName);
		
		// The color comes from the definition looked up by name, not from CurrentLevel directly.
		Color matchColor = myLevelDef.machineLevelColor;
		
		tween = gameObject.GetComponent(typeof(TweenColor)) as TweenColor;
		
		if (fromOrTo == FromOrTo.To)
		{
			// preserveAlpha keeps the tween's existing alpha instead of the definition's.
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
