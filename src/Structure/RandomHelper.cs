/*
 * Random helpers that draw on one shared System.Random, created when the class is first used.
 */
using System;

namespace TroubleInEuclidea.Structure
{
    internal static class RandomHelper
    {
        public static Random Random { get; private set; }

        static RandomHelper()
        {
            Random = new Random();
        }

        public static bool Probability(double p)
        {
            // NextDouble returns a value in [0, 1), so a p of 1 or more is always true and a p
            // below 0 is never true.
            return p >= Random.NextDouble();
        }

        /// <summary>
        /// Uniform in [-distance, distance): a distance of 10 gives values from -10 up to just
        /// under 10.
        /// </summary>
        public static float Centered(double distance)
        {
            return (float)(((Random.NextDouble() - 0.5) * distance) * 2);
        }

        public static float Centered(double distance, double around)
        {
            return (float)(((Random.NextDouble() - 0.5) * distance * 2) + around);
        }

        /// <summary>
        /// Uniform in [min, max).
        /// </summary>
        public static float Between(double min, double max)
        {
            return (float)((Random.NextDouble() * (max - min)) + min);
        }

        public static T EnumField<T>(bool excludeFirst) where T : struct
        {
            var values = Enum.GetValues(typeof (T));
            // Random.Next excludes its upper bound, so every index of the value list can be
            // picked; excludeFirst skips index 0.
            return (T)values.GetValue(Random.Next(excludeFirst ? 1 : 0, values.Length));
        }

        public static T EnumField<T>() where T : struct
        {
            return EnumField<T>(false);
        }
    }
}
