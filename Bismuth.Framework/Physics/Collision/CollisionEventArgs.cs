/*
 * Carries the two bodies of a collision, fixed at construction. Unlike CollidingEventArgs it has
 * no cancel flag.
 */
namespace Bismuth.Framework.Physics.Collision
{
    public class CollisionEventArgs
    {
        public CollisionEventArgs(Body a, Body b)
        {
            A = a;
            B = b;
        }

        public Body A
        {
            get;
            private set;
        }

        public Body B
        {
            get;
            private set;
        }
    }
}
