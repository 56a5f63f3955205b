/*
 * Builds a small map of two platforms, each a PlatformVisual whose PlatformPointVisual children
 * mark its outline, loads it into a CollisionManager, and checks which platform lies below a point
 * and a platform's height, collision and extent. Points are placed in each platform's local space,
 * so its Position and Scale decide where they land.
 */
using Bismuth.Framework.Platformer;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tropicalypse.Tests.Framework
{
    public class PlatformTests
    {
        private static CollisionManager Map()
        {
            var map = new Visual();
            // Scale 2 places the points at world x 1000 and 0, so the ground runs flat along y
            // 1000 from x 0 to 1000; the points are given right to left.
            var ground = new PlatformVisual { Position = new Vector2(0, 1000), Scale = 2 };
            ground.Children.Add(new PlatformPointVisual { Position = new Vector2(500, 0) });
            ground.Children.Add(new PlatformPointVisual { Position = new Vector2(0, 0) });
            // In world terms the ledge's points are (100, 800), (200, 750) and (300, 800): a peak
            // in the middle.
            var ledge = new PlatformVisual { Position = new Vector2(100, 800) };
            ledge.Children.Add(new PlatformPointVisual());
            ledge.Children.Add(new PlatformPointVisual { Position = new Vector2(100, -50) });
            ledge.Children.Add(new PlatformPointVisual { Position = new Vector2(200, 0) });
            map.Children.Add(ground);
            // A plain Visual sits among the platforms, and the map still loads.
            map.Children.Add(new Visual { Name = "ZS1" });
            map.Children.Add(ledge);

            var manager = new CollisionManager();
            manager.LoadFromVisual(map);
            return manager;
        }

        [Fact]
        public void ThePlatformBelowIsTheNearestOneUnderThePoint()
        {
            var manager = Map();

            // At x 50 only the ground lies below; at x 150 the ledge, at 775 midway up its rising
            // side, is nearer.
            Assert.Equal(1000f, manager.GetPlatformBelow(new Vector2(50, 700)).GetY(50));
            Assert.Equal(775f, manager.GetPlatformBelow(new Vector2(150, 700)).GetY(150));
            // From y 800 the point is already below the ledge's 775 at x 150, so the ground is the
            // next platform down.
            Assert.Equal(1000f, manager.GetPlatformBelow(new Vector2(150, 800)).GetY(150));
            // A point lying exactly on the ground still finds it.
            Assert.Equal(1000f, manager.GetPlatformBelow(new Vector2(999, 1000)).GetY(999));
            Assert.Null(manager.GetPlatformBelow(new Vector2(150, 1001)));
            // Nothing is found below the ground or beyond its right end at 1000.
            Assert.Null(manager.GetPlatformBelow(new Vector2(1001, 0)));
        }

        [Fact]
        public void OnlyCrossingFromAboveCollidesAndTheEndsBoundThePlatform()
        {
            // From high above x 200, the ledge's peak at 750 is the nearest platform.
            var ledge = Map().GetPlatformBelow(new Vector2(200, 0));

            // x 175 is three quarters along from 800 at x 100 to 750 at x 200: 800 − 37.5 = 762.5.
            Assert.Equal(762.5f, ledge.GetY(175));
            // Only the pair of points on either side of 775 counts; the pairs wholly below or
            // wholly above do not.
            Assert.True(ledge.IsColliding(new Vector2(150, 780), new Vector2(150, 770)));
            Assert.False(ledge.IsColliding(new Vector2(150, 785), new Vector2(150, 795)));
            Assert.False(ledge.IsColliding(new Vector2(150, 760), new Vector2(150, 750)));
            // The ends are inclusive: 300 is inside, 301 and 99 are not.
            Assert.True(ledge.IsInside(300));
            Assert.False(ledge.IsInside(301));
            Assert.False(ledge.IsInside(99));
        }
    }
}
