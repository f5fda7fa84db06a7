// Stand-in for Unity's UnityEngine.AssetBundle: a bundle file downloaded through WWW. The file's text is the bundle's text
// asset; its other assets are built in code by the host, registered as prefabs under "<bundle file name>/<asset name>".
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal byte[] data;

		public Object Load(string name, Type type)
		{
			if (type == typeof(TextAsset))
			{
				TextAsset text = new TextAsset();
				text.name = name;
				text.data = data;
				return text;
			}
			return Resources.Load(this.name + "/" + name, type);
		}
	}
}
