/*
 * How the reels of a machine look: symbol size and spacing, the background tile behind each symbol,
 * the motion-blur drum used while spinning, and a few timings. One asset per game:
 * GetReelDisplayConfig loads "game/<game>/ReelDisplayConfig"; ReelsManager works on a copy and
 * adjusts it to the machine.
 */
using UnityEngine;

public class ReelDisplayConfig : ScriptableObject
{
	[Header("Symbols")]
	public int baseSymbolResolution = 200;
	public float symbolScale = 1f;
	public float symbolSpacing = 200f;
	public float symbolAspectRatio = 1f;
	public float gridColumnWidth = 0.81f;
	public GameObject backgroundTilePrefab;
	public bool useSpecialSymbolFX = true;
	public bool useSymbolRankFrames;

	[Header("Motion blur")]
	public bool useMotionBlur = true;
	public int motionBlurSymbolsCount = 12;
	public float motionBlurRadius = 200f;
	public float motionBlurScale = 1f;
	public float motionBlurStretch = 1f;
	public float motionBlurMaxWidth = 200f;

	[Header("Timing")]
	public float spinLongerTime = 1f;
	public float stopDelay = 0.1f;

	public static ReelDisplayConfig GetReelDisplayConfig()
	{
		return SlotsResources.Load<ReelDisplayConfig>("ReelDisplayConfig", ".asset");
	}
}
