/*
 * A serializable description of one sprite frame, which Load turns into a SpriteFrame value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Bismuth.Framework.Content;
using Bismuth.Framework.Sprites;

namespace Bismuth.Framework.Assets
{
    public class SpriteFrameAsset : IAsset
    {
        [ContentSerializer(Optional = true)]
        public string Name { get; set; }

        public Rectangle Rectangle { get; set; }

        public Vector2 Origin { get; set; }

        public float Rotation { get; set; }

        public SpriteEffects SpriteEffects { get; set; }

        public object Load(Content.IContentManager contentManager)
        {
            // The frame is built with no texture, so the SpriteFrame Draw overloads draw nothing
            // until a texture is set. The struct is returned boxed as object.
            return new SpriteFrame() { Rectangle = Rectangle, Origin = Origin, Rotation = Rotation, SpriteEffects = SpriteEffects };
        }
    }
}
