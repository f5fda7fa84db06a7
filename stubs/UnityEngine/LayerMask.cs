// Stand-in for Unity's UnityEngine.LayerMask: Unity's built-in layer names and masks.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Only Unity's built-in layer names are known, so layers a project names itself give "" here
	/// and add nothing to a mask.
	/// </summary>
	public struct LayerMask
	{
		private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < names.Length ? names[layer] : "";
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string layerName in layerNames)
			{
				int layer = Array.IndexOf(names, layerName);
				if (layer >= 0 && layerName != "")
				{
					mask |= 1 << layer;
				}
			}
			return mask;
		}
	}
}
