/*
 * An axis-aligned box between a Min and a Max corner. It can be shifted by a vector with + and -,
 * tested for a point, intersected, joined with another box and turned into a Rectangle.
 */
using System;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework
{
    public struct BoundingBox2D
    {
        public Vector2 Min;
        public Vector2 Max;

        public BoundingBox2D(Vector2 min, Vector2 max)
        {
            Min = min;
            Max = max;
        }

        public BoundingBox2D(float minX, float minY, float maxX, float maxY)
            : this(new Vector2(minX, minY), new Vector2(maxX, maxY))
        {
        }

        public BoundingBox2D(Rectangle rectangle)
            : this(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom)
        {
        }

        public static BoundingBox2D operator +(BoundingBox2D box, Vector2 offset)
        {
            return new BoundingBox2D(box.Min + offset, box.Max + offset);
        }

        public static BoundingBox2D operator -(BoundingBox2D box, Vector2 offset)
        {
            return new BoundingBox2D(box.Min - offset, box.Max - offset);
        }

        /// <summary>
        /// Points on the edges count as inside.
        /// </summary>
        public bool Contains(Vector2 point)
        {
            return point.X >= Min.X && point.X <= Max.X && point.Y >= Min.Y && point.Y <= Max.Y;
        }

        /// <summary>
        /// The overlap of the two boxes; boxes that do not overlap give an empty box (Max equals
        /// Min) at the nearer corner.
        /// </summary>
        public BoundingBox2D Intersection(BoundingBox2D other)
        {
            var min = Vector2.Max(Min, other.Min);
            var max = Vector2.Min(Max, other.Max);
            return new BoundingBox2D(min, Vector2.Max(min, max));
        }

        public BoundingBox2D Union(BoundingBox2D other)
        {
            return new BoundingBox2D(Vector2.Min(Min, other.Min), Vector2.Max(Max, other.Max));
        }

        /// <summary>
        /// Rounds the corners down to whole pixels.
        /// </summary>
        public Rectangle ToRectangle()
        {
            int x = (int)Math.Floor(Min.X);
            int y = (int)Math.Floor(Min.Y);
            return new Rectangle(x, y, (int)Math.Floor(Max.X) - x, (int)Math.Floor(Max.Y) - y);
        }
    }
}
