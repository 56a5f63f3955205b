/*
 * Recursive helpers over a visual tree linked by Children and Parent. Search, update, bounds and
 * flattening all walk depth-first, handling a visual before its children. HitTest walks the
 * children in the reverse of DrawableVisualTreeHelper's drawing order, so the topmost drawn visual
 * is found first.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace Bismuth.Framework.Visuals
{
    public static class VisualTreeHelper
    {
        /// <summary>
        /// Checks the visual itself first, then each child's whole subtree in list order, and
        /// returns the first name match. Among duplicate names the one reached first wins, and the
        /// result is null when nothing matches.
        /// </summary>
        public static IVisual FindVisual(IVisual visual, string name)
        {
            if (visual.Name == name)
                return visual;

            foreach (var child in visual.Children)
            {
                var r = FindVisual(child, name);
                if (r != null)
                    return r;
            }

            return null;
        }

        public static IVisual HitTest(IVisual visual, Vector2 position)
        {
            var children = visual.Children;
            // Relies on children being sorted by ZIndex, lowest first. Walking back from the end
            // tests children with ZIndex >= 0, which are drawn over the parent, before the parent
            // itself. For example, ZIndex values [-1, 0, 2] are tested as 2, then 0, then the
            // parent, then -1.
            int i = children.Count - 1;

            for (; i >= 0 && children[i].ZIndex >= 0; i--)
            {
                var result = HitTest(children[i], position);
                if (result != null)
                    return result;
            }

            if (visual.HitTest(position))
                return visual;

            // i carries over from the first loop, so this loop continues with the negative-ZIndex
            // children that lie under the parent.
            for (; i >= 0; i--)
            {
                var result = HitTest(children[i], position);
                if (result != null)
                    return result;
            }

            return null;
        }

        public static void Update(IVisual visual, GameTime gameTime)
        {
            // The parent updates before its children, so any change it makes this frame is visible
            // to them.
            visual.Update(gameTime);

            // Count is read on every pass, so a child added during an update is also updated in
            // this frame.
            for (int i = 0; i < visual.Children.Count; i++)
            {
                Update(visual.Children[i], gameTime);
            }
        }

        public static BoundingBox2D GetBounds(IVisual visual)
        {
            var bb = visual.GetTransformedBounds();

            for (int i = 0; i < visual.Children.Count; i++)
            {
                // Merges the visual's transformed bounds with those of every descendant, giving
                // one box around the whole subtree.
                bb = bb.Union(GetBounds(visual.Children[i]));
            }

            return bb;
        }

        public static void Flatten(IVisual visual, ICollection<IVisual> result)
        {
            result.Add(visual);

            foreach (var v in visual.Children)
                Flatten(v, result);
        }

        public static IVisual GetRoot(IVisual visual)
        {
            // A visual with no parent is its own root.
            if (visual.Parent == null)
                return visual;

            return GetRoot(visual.Parent);
        }
    }
}
