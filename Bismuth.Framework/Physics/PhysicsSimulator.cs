/*
 * Advances bodies each frame: Update damps each enabled, non-fixed body, turns its forces into
 * velocity and position, and runs its collision spaces. It then pulls linked bodies back within
 * their distance limits and rebuilds their velocities from how far they actually moved. Force,
 * angular force and damping are reset every step, so callers must set them again before each
 * Update.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System;

namespace Bismuth.Framework.Physics
{
    public class PhysicsSimulator : IPhysicsSimulator
    {
        private List<Body> _bodies = new List<Body>();
        private List<Link> _links = new List<Link>();

        /// <summary>
        /// The global gravity vector.
        /// </summary>
        public Vector2 Gravity = Vector2.Zero;

        /// <summary>
        /// Number of passes over all links per step; as an int auto property it starts at 0, which
        /// skips link correction until it is set.
        /// </summary>
        public int LinkIterations { get; set; }

        public IEnumerable<Body> Bodies
        {
            get { return this._bodies; }
        }

        public IEnumerable<Link> Links
        {
            get { return this._links; }
        }
        
        public PhysicsSimulator()
        { }

        public PhysicsSimulator(Vector2 gravity)
        {
            this.Gravity = gravity;
        }

        /// <summary>
        /// Adds a body to the physics space.
        /// </summary>
        public void Add(Body body)
        {
            // Duplicates are not checked, so a body added twice is integrated twice per step.
            this._bodies.Add(body);
        }

        public void AddRange(IEnumerable<Body> bodies)
        {
            this._bodies.AddRange(bodies);
        }

        /// <summary>
        /// Removes a body from the physics space.
        /// </summary>
        public void Remove(Body body)
        { 
            this._bodies.Remove(body);
        }

        /// <summary>
        /// Adds a link to the physics space.
        /// </summary>
        public void Add(Link link)
        {
            this._links.Add(link);
        }

        public void AddRange(IEnumerable<Link> links)
        {
            this._links.AddRange(links);
        }

        /// <summary>
        /// Removes a link from the physics space.
        /// </summary>
        public void Remove(Link link)
        {
            this._links.Remove(link);
        }

        public void Clear()
        {
            this._bodies.Clear();
            this._links.Clear();
        }

        public void Update(GameTime gameTime)
        {
            // Elapsed time is in milliseconds while velocities are per second, hence the 0.001 and
            // 1000 factors below. Forces and gravity are gains per millisecond: the battle's
            // gravity of 1.8 adds 1800 units per second each second.
            float delta = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            float deltaInv = 1.0f / delta;

            // integrate velocity
            foreach (Body body in this._bodies)
            {
                if (body.IsEnabled)
                { 
                    if (!body.IsFixed)
                    {
                        // Saved before moving so the link pass can derive velocity from the actual
                        // displacement.
                        body.PreviousPosition = body.Position;
                        body.PreviousRotation = body.Rotation;

                        // Damping is a per-millisecond factor raised to the elapsed time, e.g.
                        // 0.99 over 16 ms keeps about 0.85 of the velocity; resetting it to one
                        // makes it last a single step.
                        body.Velocity.X *= (float)Math.Pow(body.Damping.X, delta);
                        body.Velocity.Y *= (float)Math.Pow(body.Damping.Y, delta);
                        body.Damping = Vector2.One;

                        // gravity
                        if (!body.IgnoreGravity)
                        {
                            body.Force += body.Mass * this.Gravity;
                        }

                        body.Velocity += body.Force * body.InverseMass * delta;
                        body.Force = Vector2.Zero;

                        body.AngularVelocity += body.AngularForce * body.InverseMomentOfInertia * delta;
                        body.AngularForce = 0;

                        body.Position += body.Velocity * delta * 0.001f;
                        body.Rotation += body.AngularVelocity * delta * 0.001f;

                        // Collisions are resolved for each body right after it moves, before any
                        // link correction.
                        foreach (Collision.ICollisionSpace collisionSpace in body.CollisionSpaces)
                        {
                            collisionSpace.DoCollisions(body);
                        }
                    }
                }
            }
            
            for (int i = 0; i < LinkIterations; i++)
            {
                foreach (Link link in _links)
                {
                    if (link.IsEnabled)
                    {
                        DoChain(link);
                    }
                }
            }

            // Skipped when no time has passed, where deltaInv would be infinite; e.g. a body that
            // moved 0.5 units in 16 ms gets 0.5 / 16 * 1000 = 31.25 units per second.
            if (delta > 0)
            {
                foreach (Link link in _links)
                {
                    link.A.Velocity = (link.A.Position - link.A.PreviousPosition) * deltaInv * 1000;
                    link.B.Velocity = (link.B.Position - link.B.PreviousPosition) * deltaInv * 1000;
                }
            }
        }
    
        /// <summary>
        /// Moves the linked bodies along the line between them when their distance leaves the
        /// MinDistance to MaxDistance range, always aiming at MaxDistance and sharing the move by
        /// inverse mass; e.g. d = 12, MaxDistance 10 and both inverse masses 1 give diff = 2 / 24,
        /// so each body moves 1 unit and the distance becomes 10.
        /// </summary>
        private void DoChain(Link link)
        {
            Vector2 delta = link.B.Position - link.A.Position;
            float maxD = link.MaxDistance;

            if ((delta.LengthSquared() > (link.MaxDistance * link.MaxDistance)) || (delta.LengthSquared() < (link.MinDistance * link.MinDistance)))
            {
                float d = delta.Length();
                float totalInverseMass = link.A.InverseMass + link.B.InverseMass;
                float diff = (d - maxD) / (d * totalInverseMass);

                switch (link.Influence)
                { 
                    case InfluenceMode.TwoWay:
                        link.A.Position += link.A.InverseMass * delta * diff;
                        link.B.Position -= link.B.InverseMass * delta * diff;
                        break;
                    // One-way modes move a single body by the combined inverse mass, so that body
                    // alone closes the whole gap.
                    case InfluenceMode.OneWayToA:
                        link.A.Position += totalInverseMass * delta * diff;
                        break;
                    case InfluenceMode.OneWayToB:
                        link.B.Position -= totalInverseMass * delta * diff;
                        break;
                }
            }
        }

        /// <summary>
        /// Debug view that draws each body as a red circle of radius 8 and each link as a turquoise
        /// line.
        /// </summary>
        public void Draw(PrimitiveBatch primitiveBatch)
        {
            PrimitiveBrush brush = new PrimitiveBrush();
            brush.FillColor = Color.Transparent;
            brush.BorderColor = Color.Red;
            brush.BorderThickness = 12.0f;

            foreach (Body x in this._bodies)
            {
                primitiveBatch.DrawCircle(x.Position, 8.0f, brush);
            }
            brush.BorderColor = Color.Turquoise;
            foreach (Link x in this._links)
            {
                primitiveBatch.DrawLine(x.A.Position, x.B.Position, brush);
            }
            
        }
    }
}
