// Stand-in for Unity's UnityEngine.Renderer: keeps its materials and sorting settings; draws nothing.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[1];
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set
			{
				if (sharedMaterials.Length == 0)
				{
					sharedMaterials = new Material[1];
				}
				sharedMaterials[0] = value;
			}
		}

		/// <summary>
		/// Returns and sets the shared material itself, whereas Unity gives each renderer its own
		/// copy.
		/// </summary>
		public Material material
		{
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}
}
