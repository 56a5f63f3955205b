/*
 * Contract for running collisions for one given body.
 */
namespace Bismuth.Framework.Physics.Collision
{
    public interface ICollisionSpace
    {
        void DoCollisions(Body body);
    }
}
