/*
 * Receives the result of the contacts picker opened for an invite: 0 nothing was sent, 1 the
 * invites went by SMS, 2 by e-mail. In the editor ContactsPlugin hands it a made-up result.
 */
using UnityEngine;

namespace pririto.plugins
{
	public class SocialReceipt
	{
		public static void EditorInviteResult(int result)
		{
			switch (result)
			{
			case 1:
				App.Tracker.track(ContactsPlugin.INVITER_SMS_SENT_EVENT, "Count", 1);
				break;
			case 2:
				App.Tracker.track(ContactsPlugin.INVITER_EMAIL_SENT_EVENT, "Count", 1);
				break;
			default:
				Debug.Log("SocialReceipt: no invites sent");
				break;
			}
		}
	}
}
