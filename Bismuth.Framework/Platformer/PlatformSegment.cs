/*
 * A straight line through two points, kept in slope-intercept form so GetY is a single multiply
 * and add. With A = (0, 10) and B = (20, 20) the slope is 0.5 and the intercept 10, so GetY(10) =
 * 15.
 */
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Platformer
{
    public class PlatformSegment
    {
        private readonly float _slope;
        private readonly float _intercept;

        public Vector2 PointA;
        public Vector2 PointB;

        public PlatformSegment(Vector2 pointA, Vector2 pointB)
        {
            PointA = pointA;
            PointB = pointB;

            // Equal X coordinates divide by zero in float arithmetic, which yields an infinite or
            // NaN slope rather than an exception.
            _slope = (pointB.Y - pointA.Y) / (pointB.X - pointA.X);
            _intercept = pointA.Y - (_slope * pointA.X);
        }

        /// <summary>
        /// Extends the line beyond the segment's ends; IsInside is the range check.
        /// </summary>
        public float GetY(float x)
        {
            return (x * _slope) + _intercept;
        }

        public bool IsInside(float x)
        {
            // True only when PointA.X is the smaller X.
            return x >= PointA.X && x <= PointB.X;
        }
    }
}
