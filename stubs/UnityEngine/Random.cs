// Stand-in for UnityEngine.Random: a seedable generator so that runs can be repeated.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int seed { set => InitState(value); }

		public static void InitState(int s) => rng = new System.Random(s);

		/// <summary>max excluded.</summary>
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;

		/// <summary>max included.</summary>
		public static float Range(float min, float max) => min + value * (max - min);

		public static float value => (float)(rng.Next(0, 0x1000001) / (double)0x1000000);
	}
}
