// Stand-in for Unity's UnityEngine.WWW: a real HTTP GET, or POST of bytes with headers, through System.Net.Http, to this machine only
// (the game server setting points at 127.0.0.1), or a file read from the folder a host is pointed at (EngineHost.Host.Hosts); any
// other host answers as unreachable. A coroutine waits on it until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		Task<byte[]> request;
		string address;
		string failure;
		byte[] data;

		public WWW(string url)
		{
			address = url;
			request = Fetch(url, null, null);
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			address = url;
			request = Fetch(url, postData, headers);
		}

		async Task<byte[]> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			Uri uri;
			string folder;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && EngineHost.Host.Hosts.TryGetValue(uri.Host, out folder))
			{
				string file = Path.Combine(folder, uri.AbsolutePath.TrimStart('/'));
				if (File.Exists(file))
					return File.ReadAllBytes(file);
				failure = "404 Not Found";
				return new byte[0];
			}
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.IsLoopback)
			{
				failure = "Cannot resolve destination host: " + url;
				return new byte[0];
			}
			try
			{
				HttpRequestMessage message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					message.Content = new ByteArrayContent(postData);
					foreach (KeyValuePair<string, string> header in headers)
					{
						if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
							message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
				}
				HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false);
				byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				return body;
			}
			catch (Exception e)
			{
				failure = e.Message;
				return new byte[0];
			}
		}

		// The simulated clock does not wait for the network: asking blocks until the answer is in.
		public bool isDone
		{
			get
			{
				request.Wait();
				return true;
			}
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}

		public string url
		{
			get { return address; }
		}

		public byte[] bytes
		{
			get
			{
				if (data == null)
					data = request.Result;
				return data;
			}
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(bytes); }
		}

		public string error
		{
			get
			{
				request.Wait();
				return failure;
			}
		}

		public AssetBundle assetBundle
		{
			get { return error == null ? new AssetBundle { name = Path.GetFileName(new Uri(address).AbsolutePath), data = bytes } : null; }
		}

		public void Dispose()
		{
		}

		public static string EscapeURL(string s)
		{
			return System.Net.WebUtility.UrlEncode(s);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}
	}
}
