/// <summary>
/// Names the events that can trigger an update, such as a download or a server update.
/// </summary>
public enum UpdateCondition
{
	OnFirstCreated,
	OnOtherClicked,
	OnDownloaded,
	OnServerUpdated,
	OnClickedUnlocked,
	OnClickedLocked,
	LTOPurchased
}
