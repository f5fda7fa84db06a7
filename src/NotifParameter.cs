/// <summary>
/// Names the parameters a notification can carry, such as a game name or a credits quantity.
/// </summary>
public enum NotifParameter
{
	None,
	GameName,
	MachineName,
	CurrencyName,
	CreditsQuantity
}
