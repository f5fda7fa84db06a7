/// <summary>
/// Treats a player whose total purchases exceed 90 as a whale.
/// </summary>
public class VipRecognitionManager
{	
    public static bool PlayerIsWhale { get { return App.Player.TotalPurchase > 90f; } }
}
