// Stand-in for Unity's UnityEngine.Mesh: an empty mesh.
using System;

namespace UnityEngine
{
	public class Mesh : Object
	{
	}
}
