/*
 * Checks the Bismuth visual tree. It covers how a child's world position, flips, rotation, scale
 * and opacity follow from its parent chain, and how a parent keeps its children sorted by ZIndex.
 * It also covers bounds taken after a rotation, and how CollisionVisual.AttachVisual re-parents a
 * visual without moving it on screen. Each test builds a small tree by adding to Children, which
 * also sets Parent.
 */
using System.Linq;
using Bismuth.Framework.Platformer;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tropicalypse.Tests.Framework
{
    public class VisualTests
    {
        [Fact]
        public void WorldValuesFollowTheParentChainWithFlips()
        {
            var parent = new Visual { Position = new Vector2(100, 0), Scale = 2, FlipH = true, Opacity = 0.5f };
            var child = new Visual { Position = new Vector2(10, 0), Rotation = 0.5f, Opacity = 0.5f };
            parent.Children.Add(child);

            Assert.Same(parent, child.Parent);
            // The horizontal flip and the scale of 2 turn the child's offset of 10 into -20, so
            // 100 - 20 gives 80.
            Assert.Equal(80f, child.WorldPosition.X, 4);
            Assert.True(child.WorldFlipH);
            Assert.False(child.WorldFlipV);
            // Mirroring reverses the sense of rotation, so the child's 0.5 becomes -0.5 in the
            // world.
            Assert.Equal(-0.5f, child.WorldRotation, 5);
            Assert.Equal(2f, child.WorldScale);
            // Opacities multiply down the chain: 0.5 times 0.5.
            Assert.Equal(0.25f, child.WorldOpacity);

            // The world values describe the same transform as the matrix chain, so a sprite drawn
            // with them lands where the child's children are placed.
            var expected = Matrix.CreateScale(-2, 2, 1) * Matrix.CreateRotationZ(-0.5f) * Matrix.CreateTranslation(80, 0, 0);
            var point = new Vector2(3, 7);
            // XNA multiplies row vectors, so the point is first scaled and mirrored, then turned,
            // then moved.
            var viaWorldValues = Vector2.Transform(point, expected);
            var viaChain = Vector2.Transform(point, child.WorldTransform);
            Assert.Equal(viaWorldValues.X, viaChain.X, 4);
            Assert.Equal(viaWorldValues.Y, viaChain.Y, 4);
        }

        [Fact]
        public void ChildrenStayInZIndexOrder()
        {
            var root = new Visual();
            var a = new Visual { Name = "a", ZIndex = 2 };
            var b = new Visual { Name = "b", ZIndex = -1 };
            var c = new Visual { Name = "c" };
            root.Children.Add(a);
            root.Children.Add(b);
            root.Children.Add(c);
            // b, with -1, comes first and a, with 2, comes last; c keeps its default ZIndex, which
            // sorts between them.
            Assert.Equal("bca", string.Concat(root.Children.Select(v => v.Name)));

            b.ZIndex = 5;
            // Changing a child's ZIndex sorts its parent's list again at once, giving 0, 2, 5.
            Assert.Equal("cab", string.Concat(root.Children.Select(v => v.Name)));

            root.Children.Remove(a);
            a.ZIndex = -3;
            // Once removed, a takes no part in the order, so its new ZIndex leaves the list as it
            // was.
            Assert.Equal("cb", string.Concat(root.Children.Select(v => v.Name)));
            Assert.Null(a.Parent);
        }

        [Fact]
        public void TransformedBoundsCoverTheRotatedBox()
        {
            var parent = new Visual { Position = new Vector2(50, 50) };
            var child = new Visual { Origin = new Vector2(-10, 0), Rotation = MathHelper.PiOver2 };
            parent.Children.Add(child);

            var bounds = VisualTreeHelper.GetBounds(parent);

            // The child's point at (10, 0) turns to (0, 10) below the parent.
            Assert.Equal(50f, bounds.Min.X, 3);
            Assert.Equal(50f, bounds.Min.Y, 3);
            // The box has no width: it runs from (50, 50) to (50, 60).
            Assert.Equal(50f, bounds.Max.X, 3);
            Assert.Equal(60f, bounds.Max.Y, 3);
        }

        [Fact]
        public void AnAttachedVisualKeepsItsPlaceAndThenMovesWithThePart()
        {
            var zombie = new Visual { Position = new Vector2(100, 50), Scale = 0.5f, FlipH = true };
            var part = new Visual { Position = new Vector2(20, -40), Rotation = 0.3f };
            var zone = new CollisionVisual();
            zombie.Children.Add(part);
            part.Children.Add(zone);
            var arrow = new Visual { Position = new Vector2(80, 40), Rotation = 0.7f };

            // The arrow's world values stay as they were, so its local values must undo the
            // zombie's 0.5 scale and flip and the part's 0.3 rotation.
            zone.AttachVisual(arrow);

            Assert.Same(zone, arrow.Parent);
            Assert.Equal(80f, arrow.WorldPosition.X, 3);
            Assert.Equal(40f, arrow.WorldPosition.Y, 3);
            Assert.Equal(0.7f, arrow.WorldRotation, 4);
            Assert.Equal(1f, arrow.WorldScale, 4);
            Assert.False(arrow.WorldFlipH);

            zombie.Position += new Vector2(10, 0);
            // The zombie has no parent, so its 10 units to the right move the arrow from 80 to 90.
            Assert.Equal(90f, arrow.WorldPosition.X, 3);
        }
    }
}
