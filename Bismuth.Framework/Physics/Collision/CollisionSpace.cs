/*
 * Keeps a list of bodies, a tolerance and a handling flag, and raises the Colliding and Collision
 * events for a pair of bodies. A Colliding handler can cancel the pair by setting Cancel on its
 * arguments. DoCollisions is empty and virtual, so pair detection belongs to an override.
 */
using System.Collections.Generic;

namespace Bismuth.Framework.Physics.Collision
{
    public class CollisionSpace : ICollisionSpace
    {
        private bool _handleCollision = true;
        private List<Body> _bodies = new List<Body>();

        private float _tolerance = 0.5f;

        public event CollidingEventHandler Colliding;

        public event CollisionEventHandler Collision;

        public CollisionSpace()
        {
        }

        /// <summary>
        /// Copies the given bodies into this space's own list, so later changes to the source
        /// sequence do not affect it.
        /// </summary>
        public CollisionSpace(IEnumerable<Body> bodies)
        {
            foreach (var body in bodies)
            {
                Bodies.Add(body);
            }
        }

        public virtual bool OnColliding(Body a, Body b)
        {
            // Reading the delegate into a local first means a handler that unsubscribes between
            // the null check and the call cannot cause a null invocation.
            var handler = Colliding;
            // With no subscribers the pair is never cancelled, so the method returns false.
            if (handler == null) return false;

            var args = new CollidingEventArgs(a, b);
            handler(this, args);
            // All handlers share one args object, so the result is whatever Cancel value the
            // handlers leave in it.
            return args.Cancel;
        }

        public virtual void OnCollision(Body a, Body b)
        {
            var handler = Collision;
            if (handler == null) return;

            var args = new CollisionEventArgs(a, b);
            handler(this, args);
        }

        public bool HandleCollision
        {
            get { return _handleCollision; }
            set
            {
                _handleCollision = value;
            }
        }

        public List<Body> Bodies
        {
            // Returns the live list, so callers add and remove bodies on it directly.
            get { return _bodies; }
        }

        public virtual void DoCollisions(Body body)
        {
        }

        public float Tolerance
        {
            get { return _tolerance; }
            set { _tolerance = value; }
        }
    }
}
