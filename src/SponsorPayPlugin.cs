/*
 * The SponsorPay offer wall. No offer wall can be reached from this build, so there are never
 * offers.
 */
public class SponsorPayPlugin
{
	public static bool OffersAvailable
	{
		get { return false; }
	}
}
