// Stand-in for the tormeMex SDK's DDEvent: one analytics event as the dictionary the SDK stores.
using System;
using System.Collections.Generic;

namespace tormeMex
{
	public class DDEvent
	{
		private Dictionary<string, object> record = new Dictionary<string, object>();
		private Dictionary<string, object> eventParams = new Dictionary<string, object>();

		public DDEvent(string userID, string sessionID, DateTime timestamp)
		{
			record["userID"] = userID;
			record["sessionID"] = sessionID;
			record["eventTimestamp"] = timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff");
			record["eventUUID"] = Guid.NewGuid().ToString();
			record["eventParams"] = eventParams;
		}

		public void SetEventName(string eventName)
		{
			record["eventName"] = eventName;
		}

		public void SetPlatform(string platform)
		{
			eventParams["platform"] = platform;
		}

		public void SetPushNotificationToken(string token)
		{
			eventParams["pushNotificationToken"] = token;
		}

		public void AddEventParams(Dictionary<string, object> parameters)
		{
			foreach (KeyValuePair<string, object> pair in parameters)
			{
				eventParams[pair.Key] = pair.Value;
			}
		}

		public void AddCustomParams(Dictionary<string, object> parameters)
		{
			eventParams["customParams"] = parameters;
		}

		public void AddGoalCounts(Dictionary<string, object> goalCounts)
		{
			eventParams["goalCounts"] = goalCounts;
		}

		public Dictionary<string, object> GetAsDict()
		{
			return record;
		}
	}
}
