/*
 * Holds one sprite frame, a texture region with its own origin, rotation and flip effects, and
 * draws it through a SpriteBatch by combining the frame's values with the caller's. Assets build
 * frames without a texture, and every overload draws nothing while Texture is null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Sprites
{
    public struct SpriteFrame : ISprite
    {
        public Texture2D Texture;

        public Rectangle Rectangle;

        public Vector2 Origin;

        public float Rotation;

        public SpriteEffects SpriteEffects;

        /// <summary>
        /// Copies each field one by one. Texture is a reference, so both frames share the same
        /// texture object.
        /// </summary>
        public SpriteFrame(SpriteFrame spriteFrame)
        {
            Texture = spriteFrame.Texture;
            Rectangle = spriteFrame.Rectangle;
            Origin = spriteFrame.Origin;
            Rotation = spriteFrame.Rotation;
            SpriteEffects = spriteFrame.SpriteEffects;
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, Color color)
        {
            // Draws at scale 1 with the frame's own rotation and origin and with
            // SpriteEffects.None, so the stored SpriteEffects are not applied by this overload.
            if (Texture == null)
                return;
            spriteBatch.Draw(Texture, position, Rectangle, color, Rotation, Origin, 1, SpriteEffects.None, 0);
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, Vector2 origin, float rotation, float scale, Color color)
        {
            if (Texture == null)
                return;
            // The caller's rotation and origin are added to the frame's. For example, a frame
            // origin of (8,8) plus a caller origin of (2,0) pivots at (10,8) in source-rectangle
            // pixels.
            spriteBatch.Draw(Texture, position, Rectangle, color, Rotation + rotation, Origin + origin, scale, SpriteEffects, 0);
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, Vector2 origin, float rotation, float scale, bool flipH, bool flipV, Color color)
        {
            float r = Rotation + rotation;
            var o = Origin + origin;
            var se = SpriteEffects;

            if (flipH)
            {
                // OR-ing the flag means a frame that is already flipped stays flipped rather than
                // being toggled back.
                se |= SpriteEffects.FlipHorizontally;
                // Flipping mirrors the pixels inside the source rectangle, so the pivot is
                // mirrored too and stays on the same image point. For example, width 32 and origin
                // X 10 give 22.
                o.X = Rectangle.Width - o.X;
            }

            if (flipV)
            {
                se |= SpriteEffects.FlipVertically;
                o.Y = Rectangle.Height - o.Y;
            }

            if (Texture == null)
                return;
            spriteBatch.Draw(Texture, position, Rectangle, color, r, o, scale, se, 0);
        }
    }
}
