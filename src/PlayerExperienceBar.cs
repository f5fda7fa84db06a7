/*
 * Holds references to the labels, slider, slider particle effect and level up handler of a player
 * experience bar.
 */
using UnityEngine;

public class PlayerExperienceBar : MonoBehaviour
{
	public UILabel levelLabel;
	public UILabel percentLabel;

	public SliderParticleEffect sliderEffect;
	public UISlider slider;

	public LevelupFrictionless levelupFrictionless;

	[Header("Optional:")]
	public UILabel expUntilNextLevelLabel;
}
