/*
 * A point mass that PhysicsSimulator moves. The motion values are public fields, so single
 * components can be set in place (Body.Velocity.X = ...). Mass keeps InverseMass in step; a body
 * starts with mass 1, no damping (Damping is a per-millisecond factor, one keeps all velocity) and
 * takes part in the simulation and its gravity.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

using Bismuth.Framework.Physics.Collision;

namespace Bismuth.Framework.Physics
{
    public class Body
    {
        public Vector2 Position;
        public Vector2 PreviousPosition;
        public float Rotation;
        public float PreviousRotation;

        public Vector2 Velocity;
        public float AngularVelocity;

        /// <summary>
        /// Force and AngularForce act for one step; the simulator clears them after use.
        /// </summary>
        public Vector2 Force;
        public float AngularForce;

        public Vector2 Damping = Vector2.One;

        public float InverseMass = 1;
        public float InverseMomentOfInertia = 1;

        public bool IsEnabled = true;
        public bool IsFixed;
        public bool IgnoreGravity;

        private readonly List<ICollisionSpace> _collisionSpaces = new List<ICollisionSpace>();

        public List<ICollisionSpace> CollisionSpaces
        {
            get { return _collisionSpaces; }
        }

        /// <summary>
        /// A mass of 0 gives an inverse mass of 0: forces no longer move the body.
        /// </summary>
        public float Mass
        {
            get { return _mass; }
            set
            {
                _mass = value;
                InverseMass = value != 0 ? 1.0f / value : 0;
            }
        }

        private float _mass = 1;
    }
}
