/// <summary>
/// Remembers the last selected pack and posts UpdateVipPreview each time a new one is selected.
/// </summary>
public class VipPreviewer
{
	private static PurchaseModel selectedPack = null;

	public static PurchaseModel LastSelectedPack
	{
		get
		{
			return selectedPack;
		}
	}

	public static void NewPackSelected(PurchaseModel pack)
	{
		selectedPack = pack;
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdateVipPreview");
	}
}
