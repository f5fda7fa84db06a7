// Stand-in for Unity's UnityEngine.Resources: prefabs the host registered (built in code), else text files under the host's resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>
		/// The empty entry also loads a path that already ends in its extension, which Unity does
		/// not accept.
		/// </summary>
		static readonly string[] extensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", "" };

		public static Object Load(string path)
		{
			Func<Object> make;
			if (Engine.prefabs.TryGetValue(path, out make))
			{
				Object cached;
				if (Engine.prefabCache.TryGetValue(path, out cached) && cached != null)
					return cached;
				bool was = Engine.buildingAsset;
				Engine.buildingAsset = true;
				try
				{
					cached = make();
				}
				finally
				{
					Engine.buildingAsset = was;
				}
				Engine.prefabCache[path] = cached;
				return cached;
			}
			string folder = EngineHost.Host.ResourcesFolder;
			if (folder == null)
				return null;
			foreach (string ext in extensions)
			{
				string file = Path.Combine(folder, path + ext);
				if (File.Exists(file))
				{
					TextAsset asset = new TextAsset();
					asset.name = Path.GetFileNameWithoutExtension(file);
					asset.data = File.ReadAllBytes(file);
					return asset;
				}
			}
			return null;
		}

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return o != null && type.IsInstanceOfType(o) ? o : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string prefix = path.TrimEnd('/') + "/";
			foreach (string key in new List<string>(Engine.prefabs.Keys))
			{
				if (!key.StartsWith(prefix))
					continue;
				T o = Load(key) as T;
				if (o != null)
					list.Add(o);
			}
			string folder = EngineHost.Host.ResourcesFolder;
			if (folder != null && Directory.Exists(Path.Combine(folder, path)))
			{
				foreach (string file in Directory.GetFiles(Path.Combine(folder, path)))
				{
					string rel = Path.Combine(path, Path.GetFileNameWithoutExtension(file)).Replace('\\', '/');
					if (Engine.prefabs.ContainsKey(rel))
						continue;
					T o = Load(rel) as T;
					if (o != null)
						list.Add(o);
				}
			}
			return list.ToArray();
		}

		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			return null;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			ResourceRequest request = new ResourceRequest();
			request.loaded = Load(path);
			return request;
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest request = new ResourceRequest();
			request.loaded = Load(path, type);
			return request;
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed)
					continue;
				if (type.IsInstanceOfType(go))
					list.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c))
						list.Add(c);
			}
			Object[] result = (Object[])Array.CreateInstance(type, list.Count);
			list.CopyTo(result);
			return result;
		}

		/// <summary>
		/// Nothing is unloaded here, unlike Unity, which frees assets that are no longer
		/// referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}
}
