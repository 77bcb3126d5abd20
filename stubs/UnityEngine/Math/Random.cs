// Stand-in for UnityEngine.Random; seeded from StandInSettings.RandomSeed when that is set, so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random;

        private static System.Random Generator =>
            s_random ??= StandInSettings.RandomSeed.HasValue ? new System.Random(StandInSettings.RandomSeed.Value) : new System.Random();

        // Drops the generator so the next draw starts from the current seed setting.
        internal static void Reseed() { s_random = null; }

        // 0 to 1, both ends included.
        public static float value => (float)(Generator.Next() / (double)(int.MaxValue - 1));

        // min to max, both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // min included, max excluded; min when they are equal.
        public static int Range(int min, int max) =>
            max > min ? Generator.Next(min, max) : max < min ? Generator.Next(max + 1, min + 1) : min;
    }
}
