/*
 * Physics simulator contract: bodies and links are added and removed, the simulation advances with
 * game time, and it can draw itself with a PrimitiveBatch.
 */
namespace Bismuth.Framework.Physics
{
    public interface IPhysicsSimulator
    {
        void Update(Microsoft.Xna.Framework.GameTime gameTime);

        void Add(Body body);

        void Add(Link link);

        void Remove(Body body);

        void Remove(Link link);

        void Draw(PrimitiveBatch primitiveBatch);
    }
}
