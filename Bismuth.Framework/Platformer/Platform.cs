/*
 * A walkable line through points ordered by X, made of one PlatformSegment between each pair of
 * neighbouring points. An actor crosses it when it was on or above the line and is now on or below
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Platformer
{
    public class Platform
    {
        private readonly List<PlatformSegment> _segments = new List<PlatformSegment>();

        public Platform(IEnumerable<Vector2> points)
        {
            var ordered = points.OrderBy(p => p.X).ToArray();

            for (int i = 1; i < ordered.Length; i++)
            {
                _segments.Add(new PlatformSegment(ordered[i - 1], ordered[i]));
            }
        }

        public bool IsInside(float x)
        {
            return _segments.Count > 0 && x >= _segments[0].PointA.X && x <= _segments[_segments.Count - 1].PointB.X;
        }

        /// <summary>
        /// The height of the segment under x; outside the platform the nearest end segment is
        /// extended.
        /// </summary>
        public float GetY(float x)
        {
            foreach (var segment in _segments)
            {
                if (x <= segment.PointB.X)
                    return segment.GetY(x);
            }

            return _segments[_segments.Count - 1].GetY(x);
        }

        public bool IsColliding(Vector2 position, Vector2 previousPosition)
        {
            return previousPosition.Y <= GetY(previousPosition.X) && position.Y >= GetY(position.X);
        }
    }
}
