/*
 * Sends JSON requests to one server (App.ApiRequester: the game server named by App.Config) through
 * UnityEngine.WWW and hands the callback the HTTP method and the decoded JSON object of the answer,
 * or null when the request failed or the answer is not a JSON object. PUT goes out as a POST with an
 * X-HTTP-Method-Override header, as WWW cannot send PUT. Nothing is sent when no server is set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MiniJSON;

namespace pririto.net
{
	public class JsonApiRequester
	{
		/// <summary>
		/// Runs the requests' coroutines; it survives scene loads so answers are not lost.
		/// </summary>
		private class Runner : MonoBehaviour
		{
		}

		private static Runner runner;

		private string serverUrl;

		/// <summary>
		/// external: kept for the callers (true for third-party servers); it changes nothing here.
		/// </summary>
		public JsonApiRequester(string serverUrl, bool external)
		{
			this.serverUrl = serverUrl == null ? string.Empty : serverUrl.TrimEnd('/');
		}

		public bool Reachable()
		{
			return !string.IsNullOrEmpty(serverUrl) && Application.internetReachability != NetworkReachability.NotReachable;
		}

		/// <summary>
		/// flagA and flagB: their meaning is not shown by the callers; they change nothing here.
		/// </summary>
		public void DoGet(string path, Action<string, Dictionary<string, object>> callback, bool flagA = false, bool flagB = false)
		{
			Send("GET", path, null, callback);
		}

		public void DoPost(string path, Dictionary<string, object> data, Action<string, Dictionary<string, object>> callback, int timeoutSeconds = 10, bool flagA = false, bool flagB = false)
		{
			Send("POST", path, data, callback);
		}

		public void DoPut(string path, Dictionary<string, object> data, Action<string, Dictionary<string, object>> callback, int timeoutSeconds = 10, bool flagA = false, bool flagB = false)
		{
			Send("PUT", path, data, callback);
		}

		private void Send(string method, string path, Dictionary<string, object> data, Action<string, Dictionary<string, object>> callback)
		{
			if (!Reachable())
			{
				if (callback != null)
				{
					callback(method, null);
				}
				return;
			}
			string url = path.StartsWith("http://") || path.StartsWith("https://") ? path : serverUrl + (path.StartsWith("/") ? path : "/" + path);
			WWW www;
			if (method == "GET")
			{
				www = new WWW(url);
			}
			else
			{
				Dictionary<string, string> headers = new Dictionary<string, string>();
				headers["Content-Type"] = "application/json";
				if (method == "PUT")
				{
					headers["X-HTTP-Method-Override"] = "PUT";
				}
				byte[] body = Encoding.UTF8.GetBytes(Json.Serialize(data ?? new Dictionary<string, object>()));
				www = new WWW(url, body, headers);
			}
			if (runner == null)
			{
				GameObject go = new GameObject("JsonApiRequester");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			runner.StartCoroutine(Wait(method, www, callback));
		}

		private static IEnumerator Wait(string method, WWW www, Action<string, Dictionary<string, object>> callback)
		{
			yield return www;
			Dictionary<string, object> response = null;
			if (string.IsNullOrEmpty(www.error))
			{
				response = Json.Deserialize(www.text) as Dictionary<string, object>;
			}
			else
			{
				Debug.LogWarning("JsonApiRequester: " + method + " " + www.url + " failed: " + www.error);
			}
			if (callback != null)
			{
				callback(method, response);
			}
		}
	}
}
