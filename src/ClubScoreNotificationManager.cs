/*
 * Shows the popup for club points just earned. Both entry points fill the context label with
 * localized text for the kind of contribution and the points label with the localized
 * add_club_points format, then make the popup visible.
 */
using UnityEngine;

public class ClubScoreNotificationManager : ConnectionlessPopupSingleton<ClubScoreNotificationManager> {
	
	public const int WindowPriority = 145;
	
	[SerializeField] private UILabel clubGainContext;
	[SerializeField] private UILabel clubPointsAmount;

	/// <summary>
	/// Static entry used by ClubManager.contribute; it is skipped for new clubs users and queues
	/// the popup with the window manager at WindowPriority instead of showing it directly.
	/// </summary>
	static public void ClubContribution(int clubPoints, ContributionCondition clubContext) {

		if (UIClub.UserIsClubsNoob)
			return;
		
		//Update UI
		Instance.clubGainContext.text = ClubScoreNotificationManager.GetLocalizedStringFromContext(clubContext);
		Instance.clubPointsAmount.text = string.Format(Localization.Localize("add_club_points"), clubPoints.ToString());
		
		AbstractWindowsManager.Instance.AddToQueue(Instance.gameObject, WindowPriority);
	}

	public void Show(int clubPoints, ContributionCondition clubContext) {

		// Unlike ClubContribution, the editor bypasses the new-user check here, and the popup is
		// activated directly without the queue.
		if (UIClub.UserIsClubsNoob && !Application.isEditor)
			return;

		clubPointsAmount.text = string.Format(Localization.Localize("add_club_points"), clubPoints.ToString());
		
		Instance.clubGainContext.text = ClubScoreNotificationManager.GetLocalizedStringFromContext(clubContext);
		NGUITools.SetActive(Instance.gameObject, true);
	}

	private static string GetLocalizedStringFromContext(ContributionCondition clubContext) {
		
		switch (clubContext) {
			case ContributionCondition.LEVEL_UP:
				return Localization.Localize("LEVEL_UP");
			case ContributionCondition.PURCHASE_PACKAGE:
				return Localization.Localize("made_purchase");
			case ContributionCondition.BONUS_COLLECT:
				return Localization.Localize("bonus_collected");
			case ContributionCondition.DALNEVEX:
				string str = Localization.Localize("dalnevex!").Replace("\n", " ");
				return str;
			// Unknown kinds return a diagnostic string, which then appears as the label text.
			default:
				return "ClubScoreNotificationManager.GetLocalizedStringFromContext failed on " + clubContext.ToString();
		}
	}
}
