/*
 * A hit zone on a part of a visual. It collides where its parent part is hit, and carries the
 * value a hit is worth. A visual attached to it keeps its place on screen and from then on moves
 * with the part.
 */
using Microsoft.Xna.Framework;

using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Platformer
{
    public class CollisionVisual : Visual
    {
        public float HitValue { get; set; }

        public bool IsColliding(Vector2 point)
        {
            return Parent != null && Parent.HitTest(point);
        }

        /// <summary>
        /// Turns the visual's own values, taken as world values, into values under this visual and
        /// adds it to Children.
        /// </summary>
        public void AttachVisual(IVisual visual)
        {
            bool mirrored = WorldFlipH != WorldFlipV;

            visual.Position = Vector2.Transform(visual.Position, Matrix.Invert(WorldTransform));
            visual.Rotation = mirrored ? WorldRotation - visual.Rotation : visual.Rotation - WorldRotation;
            visual.Scale /= WorldScale;
            visual.FlipH = visual.FlipH != WorldFlipH;
            visual.FlipV = visual.FlipV != WorldFlipV;

            Children.Add(visual);
        }
    }

    public static class CollisionVisualTreeHelper
    {
        /// <summary>
        /// Adds every CollisionVisual of the tree, the visual itself included, depth first.
        /// </summary>
        public static void GetAll(IVisual visual, System.Collections.Generic.ICollection<CollisionVisual> result)
        {
            var collisionVisual = visual as CollisionVisual;
            if (collisionVisual != null)
                result.Add(collisionVisual);

            foreach (var child in visual.Children)
                GetAll(child, result);
        }
    }
}
