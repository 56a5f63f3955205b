/*
 * Holds the platforms of a map and finds the one under a point. LoadFromVisual reads every
 * PlatformVisual of a visual tree and makes a platform of the world positions of its
 * PlatformPointVisual children.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Platformer
{
    public class CollisionManager
    {
        private readonly List<Platform> _platforms = new List<Platform>();

        public void LoadFromVisual(IVisual visual)
        {
            if (visual is PlatformVisual)
            {
                var points = visual.Children.OfType<PlatformPointVisual>().Select(p => p.WorldPosition);
                _platforms.Add(new Platform(points));
            }

            foreach (var child in visual.Children)
            {
                LoadFromVisual(child);
            }
        }

        /// <summary>
        /// The nearest platform on or below the position, or null when there is none.
        /// </summary>
        public Platform GetPlatformBelow(Vector2 position)
        {
            Platform result = null;
            float resultY = float.MaxValue;

            foreach (var platform in _platforms)
            {
                if (platform.IsInside(position.X))
                {
                    float y = platform.GetY(position.X);
                    if (y >= position.Y && y < resultY)
                    {
                        result = platform;
                        resultY = y;
                    }
                }
            }

            return result;
        }
    }
}
