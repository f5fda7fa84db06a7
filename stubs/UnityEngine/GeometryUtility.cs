// Stand-in for Unity's UnityEngine.GeometryUtility: the view box of a camera (orthographic, as Camera maps it)
// and a box-against-planes test.
using System;

namespace UnityEngine
{
	public static class GeometryUtility
	{
		// Unity's default clip distances.
		const float NearClip = 0.3f;
		const float FarClip = 1000f;

		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Vector3 lowerLeft = camera.ScreenToWorldPoint(new Vector3(camera.pixelRect.xMin, camera.pixelRect.yMin, NearClip));
			Vector3 upperRight = camera.ScreenToWorldPoint(new Vector3(camera.pixelRect.xMax, camera.pixelRect.yMax, FarClip));
			return new Plane[]
			{
				new Plane(Vector3.right, lowerLeft),
				new Plane(-Vector3.right, upperRight),
				new Plane(Vector3.up, lowerLeft),
				new Plane(-Vector3.up, upperRight),
				new Plane(Vector3.forward, lowerLeft),
				new Plane(-Vector3.forward, upperRight)
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane plane in planes)
			{
				// The box corner furthest along the plane's normal must be on the inner side.
				Vector3 far = new Vector3(
					plane.normal.x >= 0f ? bounds.max.x : bounds.min.x,
					plane.normal.y >= 0f ? bounds.max.y : bounds.min.y,
					plane.normal.z >= 0f ? bounds.max.z : bounds.min.z);
				if (plane.GetDistanceToPoint(far) < 0f)
				{
					return false;
				}
			}
			return true;
		}
	}
}
