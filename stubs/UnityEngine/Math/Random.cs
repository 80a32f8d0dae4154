// Part of the Unity engine stand-in: Random, a seedable deterministic random source (System.Random).
namespace UnityEngine
{
    public sealed class Random
    {
        static int s_Seed;
        /// <summary>
        /// Draws from System.Random, so the same seed yields other numbers than Unity's generator.
        /// </summary>
        static System.Random s_Rng = new System.Random(0);

        public static int seed
        {
            get { return s_Seed; }
            set { s_Seed = value; s_Rng = new System.Random(value); }
        }

        public static float value => s_Rng.Next(0, 16777217) / 16777216f;

        public static float Range(float min, float max) => min + (max - min) * value;

        public static int Range(int min, int max)
        {
            if (min < max) return (int)(min + (long)(s_Rng.NextDouble() * ((long)max - min)));
            if (min > max) return (int)(min - (long)(s_Rng.NextDouble() * ((long)min - max)));
            return min;
        }
    }
}
