/*
 * A scene layer that draws itself once per frame using the game time.
 */
namespace Bismuth.Framework.Scenes
{
    public interface ILayer
    {
        void Draw(Microsoft.Xna.Framework.GameTime gameTime);
    }
}
