/*
 * Loads a SpriteVisual: the common visual values, then its sprite through an AssetReference (for
 * example a named frame of a sprite sheet). Without a reference the visual shows nothing.
 */
using Microsoft.Xna.Framework.Content;

using Bismuth.Framework.Content;
using Bismuth.Framework.Sprites;
using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Assets
{
    public class SpriteVisualAsset : VisualAsset
    {
        [ContentSerializer(Optional = true)]
        public AssetReference Sprite { get; set; }

        protected override void Load(IContentManager contentManager, Visual visual)
        {
            base.Load(contentManager, visual);

            if (Sprite != null)
            {
                ((SpriteVisual)visual).Sprite = Sprite.Load<ISprite>(contentManager);
            }
        }

        public override object Load(IContentManager contentManager)
        {
            var visual = new SpriteVisual();
            Load(contentManager, visual);
            return visual;
        }
    }
}
