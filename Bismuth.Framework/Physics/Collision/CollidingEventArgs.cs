/*
 * Carries the two bodies of a pending contact, fixed at construction, plus a Cancel flag that a
 * handler can set.
 */
namespace Bismuth.Framework.Physics.Collision
{
    public class CollidingEventArgs
    {
        public CollidingEventArgs(Body a, Body b)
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

        public bool Cancel
        {
            get;
            set;
        }
    }
}
