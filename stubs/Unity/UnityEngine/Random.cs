// Stand-in for Unity's Random: a real pseudo-random generator (Range, value, insideUnitSphere).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_Rng = new System.Random();
		static readonly object s_Lock = new object();

		static double Next()
		{
			lock (s_Lock) { return s_Rng.NextDouble(); }
		}

		/// <summary>Integer in [min, max); max is exclusive, and min is returned when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			lock (s_Lock) { return s_Rng.Next(min, max); }
		}

		/// <summary>Float in [min, max], both ends inclusive.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)Next() * (max - min);
		}

		/// <summary>Float in [0, 1].</summary>
		public static float value { get { return (float)Next(); } }

		/// <summary>A point inside the sphere of radius 1, uniformly spread.</summary>
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					float x = (float)(Next() * 2.0 - 1.0);
					float y = (float)(Next() * 2.0 - 1.0);
					float z = (float)(Next() * 2.0 - 1.0);
					if (x * x + y * y + z * z <= 1f) return new Vector3(x, y, z);
				}
			}
		}
	}
}
