/*
 * Fetches an image by URL for a UI texture and hands it to a callback as (filename, texture). With
 * saveLocally the downloaded bytes are kept under persistentDataPath/images/<filename>, and later
 * requests read them from there (ImageInLocal, LoadLocally) unless forceDownload is set. With
 * keepTexture the texture stays on the request (imageTexture) for later use. A failed download
 * calls back with a null texture when notifyOnFailure is set. The texture is a blank 2x2 named
 * after the file: nothing is drawn.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace pririto.net
{
	public class ImageRequest
	{
		public bool completed;
		public Texture2D imageTexture;

		private string url;
		private string filename;
		private Action<string, Texture2D> onLoaded;
		private bool keepTexture;
		private bool forceDownload;
		private bool saveLocally;
		private bool notifyOnFailure;

		public ImageRequest(string url, string filename, Action<string, Texture2D> onLoaded, bool keepTexture, bool forceDownload, bool saveLocally, bool notifyOnFailure)
		{
			this.url = url;
			this.filename = filename;
			this.onLoaded = onLoaded;
			this.keepTexture = keepTexture;
			this.forceDownload = forceDownload;
			this.saveLocally = saveLocally;
			this.notifyOnFailure = notifyOnFailure;
			CoroutineRunner.Instance.StartCoroutine(Load());
		}

		private static string LocalPath(string filename)
		{
			return Path.Combine(Path.Combine(Application.persistentDataPath, "images"), filename);
		}

		public static bool ImageInLocal(string filename)
		{
			return File.Exists(LocalPath(filename));
		}

		/// <summary>
		/// The stored image, or null when it was never saved.
		/// </summary>
		public static Texture2D LoadLocally(string url, string filename)
		{
			if (!ImageInLocal(filename))
			{
				return null;
			}
			Texture2D texture = new Texture2D(2, 2);
			texture.name = filename;
			return texture;
		}

		/// <summary>
		/// Drops the texture and the callback; a download still running delivers nothing.
		/// </summary>
		public void Cleanup()
		{
			imageTexture = null;
			onLoaded = null;
		}

		private IEnumerator Load()
		{
			if (!forceDownload && ImageInLocal(filename))
			{
				Finish(LoadLocally(url, filename));
				yield break;
			}

			WWW www = new WWW(url);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("ImageRequest: " + url + " failed: " + www.error);
				completed = true;
				if (notifyOnFailure && onLoaded != null)
				{
					onLoaded(filename, null);
				}
				yield break;
			}

			if (saveLocally)
			{
				try
				{
					Directory.CreateDirectory(Path.GetDirectoryName(LocalPath(filename)));
					File.WriteAllBytes(LocalPath(filename), www.bytes);
				}
				catch (Exception e)
				{
					Debug.LogWarning("ImageRequest: could not save " + filename + ": " + e.Message);
				}
			}

			Texture2D texture = new Texture2D(2, 2);
			texture.name = filename;
			Finish(texture);
		}

		private void Finish(Texture2D texture)
		{
			completed = true;
			if (keepTexture)
			{
				imageTexture = texture;
			}
			if (onLoaded != null)
			{
				onLoaded(filename, texture);
			}
		}
	}
}
