// Stand-in for Unity's UnityEngine.Random, backed by a System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // The int version never returns max.
        public static int Range(int min, int max) => rng.Next(min, max);

        public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
    }
}
