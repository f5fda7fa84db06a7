// Stand-in for the tormeMex SDK's DDHttp: analytics send nothing. Each request is logged and answers at once with a
// terminal error and no response, so the SDK gives up (and keeps its events on disk).
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net;

namespace tormeMex
{
	public class DDHttp
	{
		public class HttpState
		{
			public HttpWebResponse response;
		}

		public HttpState httpState = new HttpState();

		public DDHttp(int timeout)
		{
		}

		public static string FormatURI(string uriFormat, string host, string envKey, string hash)
		{
			return uriFormat.Replace("{host}", host).Replace("{env_key}", envKey).Replace("{hash}", hash);
		}

		public void HttpGETRequest(string uri)
		{
			Debug.Log("[tormeMex] not sent: GET " + uri);
		}

		public void HttpPOSTRequest(string data, string uri)
		{
			Debug.Log("[tormeMex] not sent: POST " + uri + " " + data);
		}

		public bool IsDone()
		{
			return true;
		}

		public bool IsError()
		{
			return true;
		}

		public bool IsTerminalError()
		{
			return true;
		}

		public string GetStringResponseContent()
		{
			return null;
		}

		public Dictionary<string, object> GetDeserialisedResponseContent()
		{
			return null;
		}

		public void Dispose()
		{
		}
	}
}
