// Stand-in for the Facebook SDK's FB: never logged in. Init calls its callback; Login says it is not available and answers cancelled; API and AppRequest answer "not available".
using System.Collections.Generic;
using Facebook;

public static class FB
{
	public static bool IsLoggedIn
	{
		get { return false; }
	}

	public static string UserId
	{
		get { return ""; }
	}

	public static void Init(InitDelegate onInitComplete, string appId, bool cookie = true, bool logging = true, bool status = true, bool xfbml = false, bool frictionlessRequests = false)
	{
		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		UnityEngine.Debug.Log("Facebook: login is not available");
		Answer(callback, "cancelled");
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		Answer(callback, "not available");
	}

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		Answer(callback, "not available");
	}

	private static void Answer(FacebookDelegate callback, string error)
	{
		if (callback != null)
		{
			callback(new FBResult("", error));
		}
	}
}
