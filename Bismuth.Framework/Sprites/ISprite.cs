/*
 * Sprite drawing contract with three overloads of increasing control: plain, with origin, rotation
 * and scale, and with flip flags added. It also defines a drawable visual that exposes its sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Sprites
{
    public interface ISprite
    {
        void Draw(SpriteBatch spriteBatch, Vector2 position, Color color);

        void Draw(SpriteBatch spriteBatch, Vector2 position, Vector2 origin, float rotation, float scale, Color color);

        void Draw(SpriteBatch spriteBatch, Vector2 position, Vector2 origin, float rotation, float scale, bool flipH, bool flipV, Color color);
    }

    public interface ISpriteVisual : IDrawableVisual
    {
        ISprite Sprite { get; set; }
    }
}
