/*
 * One tier of the big-win ("DalneVex") count-up, read from the crescendo data: the word shown
 * (localised through localizationKey), the win multiple of the current bet from which it applies,
 * how long the count-up lasts, and the bar colour as a hex string.
 */
using System.Globalization;

public class DalneVexCrescendoItem
{
	public string word;
	public decimal multiplier;
	public float animationTime;
	public string localizationKey;
	public string color;

	public DalneVexCrescendoItem(string word, string multiplier, string animationTime, string localizationKey, string color)
	{
		this.word = word;
		this.multiplier = decimal.Parse(multiplier, CultureInfo.InvariantCulture);
		this.animationTime = float.Parse(animationTime, CultureInfo.InvariantCulture);
		this.localizationKey = localizationKey;
		this.color = color;
	}

	/// <summary>The win in credits from which this tier applies, at the current bet.</summary>
	public decimal creditThreshold
	{
		get { return multiplier * MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.currentPlayPrice; }
	}
}
