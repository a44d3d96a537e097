// Stand-in for the game engine's Random (UnityEngine), written from this project's callers.
namespace UnityEngine
{
	public static class Random
	{
		private static int mSeed = System.Environment.TickCount;
		private static System.Random mGenerator = new System.Random(mSeed);

		public static int seed
		{
			get { return mSeed; }
			set { mSeed = value; mGenerator = new System.Random(value); }
		}

		public static float value
		{
			get { return (float)mGenerator.NextDouble(); }
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// The maximum is excluded; an empty range gives min.
		public static int Range(int min, int max)
		{
			return min < max ? mGenerator.Next(min, max) : min;
		}
	}
}
