using UnityEngine;

/// <summary>
/// Free Spin Bar.
/// 
/// Original prefab BonusSpinPanelTall.prefab
/// </summary>
public class FreeSpinStatusBar : MonoBehaviour
{
	/// <summary>Remaining number of Free Spins.</summary>
	public UILabel spinsRemainingLabel;
	/// <summary>Amount accumulated during the Free Spin Bonus.</summary>
	public CountUpLabel spinsTotalWonLabel;
	/// <summary>Enables GameOptions Bonus Game "SlideInStatusBar".</summary>
	public TweenPosition spinHUDTween;
	/// <summary>2x Wins Sprite.</summary>
	public GameObject freeSpin2XLabel;
	/// <summary>3x Wins Sprite.</summary>
	public GameObject freeSpin3XLabel;
	/// <summary>Odds Message.</summary>
	public UILabel oddsLabel;
	/// <summary>Locked Symbols Indicator Sprite.</summary>
	public FreeSpinLockedSymbolsIndicator freeSpinLockedSymbols;
	/// <summary>Destination object for won coins.</summary>
	public GameObject freeSpinCoinDestination;
}
