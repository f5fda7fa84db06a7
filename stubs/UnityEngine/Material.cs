// Stand-in for Unity's UnityEngine.Material: keeps its shader, colour, texture and offsets; draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// renderQueue reads -1 until it is set, whereas Unity reports the shader's queue.
	/// </summary>
	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = -1;
		Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			textureOffsets[propertyName] = offset;
		}
	}
}
