/*
 * A vector given by angle and length. Angle 0 points along +X and growing angles turn toward +Y,
 * which is down the screen.
 */
using System;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework
{
    public struct Polar2
    {
        public float Angle;
        public float Length;

        public Polar2(float angle, float length)
        {
            Angle = angle;
            Length = length;
        }

        public Vector2 ToVector2()
        {
            return new Vector2((float)Math.Cos(Angle), (float)Math.Sin(Angle)) * Length;
        }
    }
}
