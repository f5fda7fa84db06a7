/*
 * On start, shows a login reward window when either the more-games bonus or the regular bonus can
 * be collected. The configured collect type picks a bonus wheel or a login bonus popup, both
 * queued at queue_LoginBonusPopup. Any other type instead calls the more-games manager's network
 * bonus after initDelay_SalesWindows seconds, provided that manager exists.
 */
using UnityEngine;

public class LoginManager : MonoBehaviour {
	public const int queue_HappyFridayPopup = 119;
	public const int queue_LoginBonusPopup = 120;			//login bonus popup
	public const int queue_SalesWindows = 121;
	public const int queue_DailyGoals = 122;
	public const int queue_DailyTreasure = 123;

	
	public const float initDelay_SalesWindows = 1.5f;
	
	public static bool firstSession = false;
	void Start ()
	{
		ShowLogin();
	}

	void ShowLogin () {
		if(MoreGamesBonusManager.CanCollect ||
		   BonusCollect.CanCollect()
		   ) {
			switch(App.Config.bonusCollectType) {
			case ApplicationConfig.BonusCollectType.BonusWheel:
				ConnectionlessPopupManager.EnableWindow<BonusWheelWindow>(queue_LoginBonusPopup, true);
				break;
			case ApplicationConfig.BonusCollectType.Login:
				ConnectionlessPopupManager.EnableWindow<LoginBonusPopup>(queue_LoginBonusPopup, true);
				break;
			default:
				if (null != MoreGamesBonusManager.Instance) {
					Invoke("ShowMoreGamesBonus", initDelay_SalesWindows);
				}
				break;
			}
		}
	}

	
	void ShowMoreGamesBonus()
	{	MoreGamesBonusManager.Instance.ShowNetworkBonus ();
	}
}
