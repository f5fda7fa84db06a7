/*
 * What a deeplink or a swiped notification asked the game to do when it opened the app: force an
 * update, hand out a reward, show a sale promo, show a machine (Scene) or apply a gameplay
 * modifier, plus where the launch came from for tracking. DeeplinkDelegate acts on these and clears
 * them; Flush clears the launch-source values once the login has been tracked.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class DeeplinkComponent
{
	public static bool MustUpdate;
	public static List<ConsumableAmountPair> CurrentReward;
	public static string Promo;
	public static string Scene;
	public static string Modifier;
	public static string NotificationType;
	public static string Referal;

	public static void Flush()
	{
		NotificationType = null;
		Referal = null;
	}

	/// <summary>
	/// Base64 of the text's UTF-8 bytes, made safe for a URL: '+' becomes '-', '/' becomes '_'
	/// and the '=' padding is dropped.
	/// </summary>
	public static string Base64ForUrlEncode(string text)
	{
		string encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		return encoded.TrimEnd('=').Replace('+', '-').Replace('/', '_');
	}
}
