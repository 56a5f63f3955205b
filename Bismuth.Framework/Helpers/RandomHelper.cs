/*
 * Draws random values for effect settings from one shared Random. The static helpers read from it,
 * and the RandomInt, RandomFloat and RandomVector2 ranges call those helpers in GetValue.
 * Reseeding with a fixed seed makes later draws repeatable, while the parameterless overload
 * switches to a default-seeded Random.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Helpers
{
    public static class RandomHelper
    {
        /// <summary>
        /// Shared by every range struct below. SetSeed replaces the instance, so every draw after
        /// it follows the new sequence.
        /// </summary>
        private static Random _random = new Random();

        public static void SetSeed()
        {
            _random = new Random();
        }

        public static void SetSeed(int seed)
        {
            _random = new Random(seed);
        }

        public static int GetInt(int min, int max)
        {
            // The upper bound is exclusive: GetInt(0, 3) returns 0, 1 or 2, and GetInt(4, 4)
            // returns 4 because Next(0) is 0.
            return _random.Next(max - min) + min;
        }

        public static float GetFloat(float min, float max)
        {
            return (float)_random.NextDouble() * (max - min) + min;
        }

        public static double GetDouble(double min, double max)
        {
            return _random.NextDouble() * (max - min) + min;
        }

        public static Vector2 GetVector2(Vector2 min, Vector2 max)
        {
            return new Vector2(
                GetFloat(min.X, max.X),
                GetFloat(min.Y, max.Y));
        }
    }

    public struct RandomInt
    {
        public int Min;
        public int Max;

        public RandomInt(int min, int max)
        {
            this.Min = min;
            this.Max = max;
        }

        /// <summary>
        /// A single value gives a fixed range: Min equals Max, so GetValue returns that value,
        /// through Next(0) for ints and through a zero span for floats.
        /// </summary>
        public RandomInt(int value)
        {
            this.Min = value;
            this.Max = value;
        }

        public int GetValue()
        {
            return RandomHelper.GetInt(this.Min, this.Max);
        }
    }

    public struct RandomFloat
    {
        public float Min;
        public float Max;

        public RandomFloat(float min, float max)
        {
            this.Min = min;
            this.Max = max;
        }

        public RandomFloat(float value)
        {
            this.Min = value;
            this.Max = value;
        }

        public float GetValue()
        {
            return RandomHelper.GetFloat(this.Min, this.Max);
        }
    }

    public struct RandomVector2
    {
        public Vector2 Min;
        public Vector2 Max;

        public RandomVector2(Vector2 min, Vector2 max)
        {
            this.Min = min;
            this.Max = max;
        }

        public RandomVector2(Vector2 value)
        {
            this.Min = value;
            this.Max = value;
        }

        public Vector2 GetValue()
        {
            return RandomHelper.GetVector2(this.Min, this.Max);
        }
    }
}
