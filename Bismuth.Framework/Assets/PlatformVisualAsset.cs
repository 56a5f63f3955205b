/*
 * Asset types that create platform visuals. Each public Load makes a new visual and fills it
 * through the base class's protected loader, so the shared visual properties are read the same way
 * as for other visual assets.
 */
using Bismuth.Framework.Content;

using Bismuth.Framework.Platformer;

using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Assets
{
    public class PlatformVisualAsset : SpriteVisualAsset
    {
        protected override void Load(IContentManager contentManager, Visual visual)
        {
            base.Load(contentManager, visual);

            // This cast throws InvalidCastException if the loader is given a visual that is not a
            // PlatformVisual.
            var platformVisual = (PlatformVisual)visual;
        }

        public override object Load(IContentManager contentManager)
        {
            var platformVisual = new PlatformVisual();
            Load(contentManager, platformVisual);
            return platformVisual;
        }
    }

    /// <summary>
    /// Derives from VisualAsset, not SpriteVisualAsset, so point visuals receive only the common
    /// visual properties.
    /// </summary>
    public class PlatformPointVisualAsset : VisualAsset
    {
        public override object Load(IContentManager contentManager)
        {
            var platformPointVisual = new PlatformPointVisual();
            base.Load(contentManager, platformPointVisual);
            return platformPointVisual;
        }
    }
}
