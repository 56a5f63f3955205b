/*
 * Loads a CollisionVisual by creating the instance and running the shared VisualAsset loading on
 * it.
 */
using Bismuth.Framework.Content;
using Bismuth.Framework.Platformer;
using Bismuth.Framework.Visuals;
using System.Xml.Serialization;

namespace Bismuth.Framework.Assets
{
    public class CollisionVisualAsset : VisualAsset
    {
        protected override void Load(IContentManager contentManager, Visual visual)
        {
            base.Load(contentManager, visual);

            var collisionVisual = (CollisionVisual)visual;
        }

        public override object Load(IContentManager contentManager)
        {
            // The new instance goes through the protected overload, which runs the base
            // VisualAsset loading on it.
            var visual = new CollisionVisual();
            this.Load(contentManager, visual);

            return visual;
        }
    }
}
