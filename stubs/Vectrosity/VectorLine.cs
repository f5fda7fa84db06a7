// Stand-in for Vectrosity's VectorLine: keeps its points, colour and width on a plain GameObject; draws nothing.
using UnityEngine;

namespace Vectrosity
{
	public class VectorLine
	{
		public static int vectorLayer3D;

		public GameObject vectorObject;
		public Vector3[] points3;
		public Color color;
		public float lineWidth;

		public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType, Joins joins)
		{
			vectorObject = new GameObject(name);
			points3 = points;
			this.color = color;
			lineWidth = width;
		}

		public static void SetCamera3D(Camera camera)
		{
		}

		public void SetColor(Color color)
		{
			this.color = color;
		}

		public void SetTextureScale(Transform transform, float textureScale)
		{
		}

		public void Draw3D()
		{
		}
	}
}
