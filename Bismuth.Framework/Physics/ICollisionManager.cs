/*
 * Contract for a collision component that is advanced with each frame's game time.
 */
namespace Bismuth.Framework.Physics
{
    public interface ICollisionManager
    {
        void Update(Microsoft.Xna.Framework.GameTime gameTime);
    }
}
