// Stand-in for Unity's UnityEngine.AssetBundle: a downloaded bundle; holds no assets, so Load finds nothing.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object Load(string name, Type type)
		{
			return null;
		}
	}
}
