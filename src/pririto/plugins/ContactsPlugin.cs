/*
 * Bridges to a native Android contacts helper, obtained lazily, that reports whether the phone has
 * contacts and opens a picker for reward invites. The contacts check runs once and its result is
 * cached in static fields. In the editor both calls return canned results instead of reaching the
 * device. Mail is sent by opening a mailto URL.
 */
using UnityEngine;
using System;

namespace pririto.plugins
{
	public class ContactsPlugin
	{
		public static string INVITER_OPENED_EVENT = "Inviter Opened";
		public static string INVITER_SMS_SENT_EVENT = "Inviter SMSs Sent";
		public static string INVITER_EMAIL_SENT_EVENT = "Inviter Emails Sent";
		public static string INVITER_RECEIVE_REWARD_EVENT = "Inviter Receive Reward";
		
		private static AndroidJavaObject plugin;
		private static bool hasCheckedForContacts;
		private static bool confirmContactsExist;
		
		public ContactsPlugin() { }
		
		public static void Init()
		{
			AndroidJavaClass _plugin = new AndroidJavaClass("com.pririto.plugins.contacts.ContactsPlugin");
			// The Java side hands back a single shared instance rather than a new object.
			plugin = _plugin.CallStatic<AndroidJavaObject>("instance");
			if (plugin == null)
			{
				return;
			}
			Fetch();
		}
		
		public static bool ContactsExist()
		{
			// fake it in the editor (there are no contacts available so we can take the first branch and test the flow)
			if (Application.isEditor) return true;
			
			if (plugin == null)
			{
				Init();
			}
			// A null plugin leaves this flag false, so the fetch is retried on every call and the
			// method returns false until it succeeds.
			if (!hasCheckedForContacts)
			{
				Fetch();
			}

			return confirmContactsExist;
		}
		
		public static void Fetch()
		{
			if (plugin == null) return;
			
			confirmContactsExist = plugin.Call<bool>("checkForContacts");
			hasCheckedForContacts = true;
		}
		
		public static void SelectContacts(bool checkAll, int rewardMultiplier, int rewardMax, string rewardType, string inviteMessage, string smsMessage, string emailSubject, string emailBody)
		{
			if (Application.isEditor) 
			{
				// Range with ints excludes the maximum, so the simulated result is 0, 1 or 2.
				SocialReceipt.EditorInviteResult(UnityEngine.Random.Range(0, 3));
				return;
			}

			if (plugin == null)
			{
				Init();
			}
			if (plugin == null) return;
			
			plugin.Call("selectContacts", checkAll, rewardMultiplier, rewardMax, rewardType, inviteMessage, smsMessage, emailSubject, emailBody);
			// Logged only once the native picker call has returned without throwing.
			App.Tracker.track(ContactsPlugin.INVITER_OPENED_EVENT, "Count", 1);
		}
		
		/// <summary>
		/// The address is inserted unescaped; only the subject and body are encoded.
		/// </summary>
		public static void sendMail(string emailSubject, string emailBody, string emailAddress = "")
		{
			string _url = $"mailto:{emailAddress}?subject={MailEscapeURL(emailSubject)}&body={MailEscapeURL(emailBody)}";
			Application.OpenURL(_url);
		}
		
		static string MailEscapeURL(string url)
		{
			// EscapeURL encodes spaces as '+', which mail clients show literally, so "Hi there"
			// becomes "Hi+there" and then "Hi%20there".
			return WWW.EscapeURL(url).Replace("+","%20");
		}
	}
	
}
