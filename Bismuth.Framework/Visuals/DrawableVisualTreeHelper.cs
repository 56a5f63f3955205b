/*
 * Draws a visual tree in ZIndex order with either a SpriteBatch or a PrimitiveBatch. Children with
 * a negative ZIndex come first, then the visual itself if it can draw, then the remaining
 * children. An invisible visual hides its whole subtree.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Visuals
{
    public class DrawableVisualTreeHelper
    {
        public static void Draw(IVisual visual, SpriteBatch spriteBatch)
        {
            if (!visual.IsVisible)
                return;

            int i = 0;
            // Relies on children being sorted by ZIndex, lowest first, and stops at the first
            // non-negative value. For example, [-2, -1, 0, 3] draws -2 and -1 behind the parent.
            for (; i < visual.Children.Count && visual.Children[i].ZIndex < 0; i++)
                Draw(visual.Children[i], spriteBatch);

            var drawableVisual = visual as IDrawableVisual;
            // Visuals that are not IDrawableVisual only group their children and set their order.
            if (drawableVisual != null)
                drawableVisual.Draw(spriteBatch);

            // i continues from the first loop, so each child is drawn exactly once.
            for (; i < visual.Children.Count; i++)
                Draw(visual.Children[i], spriteBatch);
        }

        /// <summary>
        /// Uses the same ordering as the SpriteBatch overload, but draws with primitives.
        /// </summary>
        public static void Draw(IVisual visual, PrimitiveBatch primitiveBatch)
        {
            if (!visual.IsVisible)
                return;

            int i = 0;
            for (; i < visual.Children.Count && visual.Children[i].ZIndex < 0; i++)
                Draw(visual.Children[i], primitiveBatch);

            var drawableVisual = visual as IDrawableVisual;
            if (drawableVisual != null)
                drawableVisual.Draw(primitiveBatch);

            for (; i < visual.Children.Count; i++)
                Draw(visual.Children[i], primitiveBatch);
        }
    }
}
