// Stand-in for Unity's UnityEngine.Random: a System.Random the host seeds.
namespace UnityEngine
{
	public static class Random
	{
		/// <summary>
		/// Seed zero repeats the same sequence every run until Seed is called, whereas Unity seeds
		/// randomly.
		/// </summary>
		static System.Random random = new System.Random(0);

		internal static void Seed(int seed)
		{
			random = new System.Random(seed);
		}

		public static float value
		{
			get { return (float)random.NextDouble(); }
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					float x = Range(-1f, 1f);
					float y = Range(-1f, 1f);
					float z = Range(-1f, 1f);
					if (x * x + y * y + z * z <= 1f)
						return new Vector3(x, y, z);
				}
			}
		}
	}
}
