/*
 * Range helpers over a caller-supplied Random, working the same way as RandomHelper's static ones;
 * all results fall in [min, max).
 */
using System;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Extensions
{
    public static class RandomExtensions
    {
        public static int GetInt(this Random random, int min, int max)
        {
            // Next(max - min) excludes its bound, so GetInt(2, 5) yields 2, 3 or 4. When max
            // equals min the result is min, and when max is below min Next throws.
            return random.Next(max - min) + min;
        }

        public static float GetFloat(this Random random, float min, float max)
        {
            return (float)random.NextDouble() * (max - min) + min;
        }

        public static double GetDouble(this Random random, double min, double max)
        {
            return random.NextDouble() * (max - min) + min;
        }

        public static Vector2 GetVector2(this Random random, Vector2 min, Vector2 max)
        {
            return new Vector2(
                GetFloat(random, min.X, max.X),
                GetFloat(random, min.Y, max.Y));
        }
    }
}
