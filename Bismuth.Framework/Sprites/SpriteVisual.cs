/*
 * Shows an ISprite as a visual, drawing it with world position, rotation, scale, flips and
 * opacity-scaled color. Bounds and hit tests use pixel data only when the sprite is a SpriteFrame
 * with a texture, and otherwise fall back to the base bounds or report no hit. HitTest maps the
 * point into local space through the inverse world transform, reads one texel and counts any
 * nonzero alpha as a hit.
 */
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Sprites
{
    public class SpriteVisual : Visual, ISpriteVisual
    {
        public ISprite Sprite { get; set; }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (Sprite != null)
            {
                Sprite.Draw(spriteBatch, WorldPosition, Origin, WorldRotation, WorldScale, WorldFlipH, WorldFlipV, Color * WorldOpacity);
            }
        }

        public override BoundingBox2D GetBounds()
        {
            if (Sprite is SpriteFrame)
            {
                var frame = (SpriteFrame)Sprite;

                if (frame.Texture != null)
                {
                    var rect = frame.Rectangle;
                    // The box spans the frame's source size, offset by the sum of the frame's and
                    // the visual's origins.
                    BoundingBox2D box = new BoundingBox2D(Vector2.Zero, new Vector2(rect.Width, rect.Height)) - (frame.Origin + Origin);
                    return box;
                }
            }

            return base.GetBounds();
        }

        public override bool HitTest(Vector2 position)
        {
            // return if invisible
            if (!IsVisible || Sprite == null)
            {
                return false;
            }

            if (Sprite is SpriteFrame)
            {
                var frame = (SpriteFrame)Sprite;

                if (frame.Texture != null)
                {
                    var localPosition = Vector2.Transform(position, Matrix.Invert(WorldTransform));
                    var posInRect = localPosition + Origin + frame.Origin;
                    var sourceRect = new BoundingBox2D(Vector2.Zero, new Vector2(frame.Texture.Width, frame.Texture.Height));
                    // Clipping the frame rectangle to the texture keeps the one-texel read inside
                    // the texture.
                    var clippedSource = sourceRect.Intersection(new BoundingBox2D(frame.Rectangle)).ToRectangle();

                    int posX = (int)posInRect.X;
                    int posY = (int)posInRect.Y;

                    if (posX >= 0 && posY >= 0 &&
                        posX < clippedSource.Width && posY < clippedSource.Height)
                    {
                        Color[] color = new Color[1];
                        frame.Texture.GetData<Color>(0, new Rectangle(clippedSource.X + posX, clippedSource.Y + posY, 1, 1), color, 0, 1);

                        if (color[0].A > 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Draws nothing in the primitive pass.
        /// </summary>
        public void Draw(PrimitiveBatch primitiveBatch)
        {
        }
    }
}
