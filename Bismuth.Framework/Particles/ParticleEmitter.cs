/*
 * Emits particles and runs the basic particle simulation. An emitter is a physics body, optionally
 * attached to a parent body, and its world position, velocity and rotation combine with the
 * parent's. Its Update turns elapsed milliseconds into Emit calls, and each call has the effect
 * Spawn particles from that world state. The basic effect fetches particles from a shared Pool,
 * links the live ones through each particle's own node, and integrates and recolours them every
 * frame. A particle goes back to the pool once its timer passes its duration.
 */
using System;
using System.Collections.Generic;
using Bismuth.Framework.Helpers;
using Bismuth.Framework.Physics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Particles
{
    public class ParticleEmitter : Body
    {
        /// <summary>
        /// Milliseconds accumulated since the last emission; the leftover carries over between
        /// updates.
        /// </summary>
        private float _timer;

        public IParticleEffect ParticleEffect { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Milliseconds between emissions; a value of zero or less turns off timed emission in
        /// Update.
        /// </summary>
        public float SpawnRate { get; set; }

        public Body Parent { get; private set; }

        public Vector2 WorldPosition
        {
            get
            {
                if (this.Parent == null)
                    return this.Position;

                // The local offset is rotated by the parent's rotation and then added to the
                // parent's position, e.g. a parent at (10, 0) rotated π/2 with offset (5, 0) gives
                // about (10, 5).
                return this.Parent.Position + Rotate(this.Position);
            }
        }

        public Vector2 WorldVelocity
        {
            get
            {
                if (this.Parent == null)
                    return this.Velocity;

                return this.Parent.Velocity + Rotate(this.Velocity);
            }
        }

        public float WorldRotation
        {
            get
            {
                if (this.Parent == null)
                    return base.Rotation;

                return this.Parent.Rotation + base.Rotation;
            }
        }

        private Vector2 Rotate(Vector2 v)
        {
            return Vector2.Transform(v, Matrix.CreateRotationZ(this.Parent.Rotation));
        }

        public ParticleEmitter()
        {
        }

        public ParticleEmitter(Body parent)
        {
            this.Parent = parent;
        }

        public void Emit()
        {
            this.ParticleEffect.Spawn(this);
        }

        public void Update(GameTime gameTime)
        {
            if (this.IsActive && this.SpawnRate > 0)
            {
                float dt = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                this._timer += dt;

                // Emits once for each whole SpawnRate in the accumulated time, e.g. SpawnRate 10
                // with 25 ms elapsed emits twice and keeps 5. Because the comparison is strict,
                // exactly 10 ms waits until the next update.
                while (this._timer > this.SpawnRate)
                {
                    this._timer -= this.SpawnRate;

                    Emit();
                }
            }
        }
    }

    /// <summary>
    /// Its settings are normally filled in by BasicParticleEffectAsset. Spawn initializes pooled
    /// particles, Update integrates them, and Draw renders each one through the single shared
    /// Animation.
    /// </summary>
    public class BasicParticleEffect : IParticleEffect
    {
        public Pool<Particle> Pool { get; set; }
        public int ParticleCount { get { return this._particles.Count; } }
        /// <summary>
        /// Live particles are linked through each particle's own Node, so adding and removing them
        /// allocates nothing.
        /// </summary>
        private LinkedList<Particle> _particles = new LinkedList<Particle>();

        // Animation Settings
        public Graphics.Animation Animation { get; set; }
        public ParticleAnimationMode AnimationMode { get; set; }

        // Color Settings
        public Color[] Colors { get; set; }
        public ParticleColorMode ColorMode { get; set; }

        // Initial Settings
        public InitialVelocityType InitialVelocityType { get; set; }

        // New Settings
        public RandomInt SpawnCount { get; set; }
        public RandomVector2 SpawnPosition { get; set; }
        public RandomFloat SpawnRadius { get; set; } 

        public RandomFloat InitialAngle { get; set; }
        public RandomFloat InitialVelocity { get; set; }
        public RandomFloat InitialRotation { get; set; }
        public RandomFloat InitialAngularVelocity { get; set; }
        public RandomFloat Duration { get; set; }

        public Vector2 Gravity { get; set; }
        public float Damping { get; set; }

        private float _inverseFadeInDuration;
        private float _inverseFadeOutDuration;

        private float _fadeInDuration;
        public float FadeInDuration
        {
            get { return this._fadeInDuration; }
            set { _fadeInDuration = value; this._inverseFadeInDuration = this._fadeInDuration != 0 ? 1f / this._fadeInDuration : 0f; }
        }

        private float _fadeOutDuration;
        public float FadeOutDuration
        {
            get { return this._fadeOutDuration; }
            set { _fadeOutDuration = value; this._inverseFadeOutDuration = this._fadeOutDuration != 0 ? 1f / this._fadeOutDuration : 0f; }
        }

        public void Spawn(ParticleEmitter emitter)
        {
            // The count is drawn on each call, e.g. SpawnCount 2..5 spawns 2, 3 or 4 particles.
            int count = this.SpawnCount.GetValue();

            for (int i = 0; i < count; i++)
            {
                // Pool must be set before Spawn. A LinkedListNode can belong to only one list at a
                // time, so a pooled particle must have been removed from its list before it
                // returned to the pool.
                Particle particle = this.Pool.Fetch();
                this._particles.AddLast(particle.Node);
                Spawn(emitter, particle);
            }
        }

        protected virtual void Spawn(ParticleEmitter emitter, Particle particle)
        {
            // The offset and velocity are built in the emitter's local frame, then rotated by its
            // world rotation and added to its world position and velocity.
            var worldTransform = Matrix.CreateRotationZ(emitter.WorldRotation);

            // set up spawn position
            float angle = RandomHelper.GetFloat(0f, MathHelper.TwoPi);
            float spawnRadius = this.SpawnRadius.GetValue();
            var spawnPos = this.SpawnPosition.GetValue();
            // Places the particle on a circle of the drawn radius around SpawnPosition. Angle 0
            // gives (0, -radius), and angle π/2 gives (radius, 0).
            spawnPos.X += (float)Math.Sin(angle) * spawnRadius;
            spawnPos.Y += -(float)Math.Cos(angle) * spawnRadius;

            // set up initial velocity
            var initialAngle = this.InitialAngle.GetValue();
            var initialVelocity = this.InitialVelocity.GetValue();
            var initialVelocityVector = new Vector2();

            // AwayFromCenter points the velocity along the spawn offset. A zero offset has no
            // direction, so that case falls back to InitialAngle like the other types.
            if (this.InitialVelocityType == InitialVelocityType.AwayFromCenter && spawnPos != Vector2.Zero)
            {
                initialVelocityVector = Vector2.Normalize(spawnPos) * initialVelocity;
            }
            else
            {
                // Uses the same convention as the spawn circle, e.g. angle π/2 at speed 100 gives
                // (100, 0).
                initialVelocityVector.X = (float)Math.Sin(initialAngle) * initialVelocity;
                initialVelocityVector.Y = -(float)Math.Cos(initialAngle) * initialVelocity;
            }

            particle.Position = emitter.WorldPosition + Vector2.Transform(spawnPos, worldTransform);
            particle.Velocity = emitter.WorldVelocity + Vector2.Transform(initialVelocityVector, worldTransform);
            particle.Rotation = this.InitialRotation.GetValue();
            particle.AngularVelocity = this.InitialAngularVelocity.GetValue();
            particle.Duration = Duration.GetValue();
            particle.Timer = 0;

            // just do these here
            particle.Scale = 1f;
            if (this.Animation != null)
                particle.Data = RandomHelper.GetInt(0, this.Animation.Frames.Length); 

            if (this.ColorMode == ParticleColorMode.Random)
            {
                // Colors needs at least one entry. Random mode picks any entry, and the other
                // modes start from the first one.
                particle.Color = this.Colors[RandomHelper.GetInt(0, this.Colors.Length)].ToVector4();
            }
            else
            {
                particle.Color = this.Colors[0].ToVector4();
            }
        }

        public void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            var node = this._particles.First;

            while (node != null)
            {
                var particle = node.Value;
                // Next is read before the particle may be removed, because removal detaches the
                // node and its Next would then be null, ending the walk early.
                node = node.Next;

                particle.Timer += dt;

                Update(gameTime, particle);

                // An expiring particle is still simulated for that frame and then returned to the
                // pool. Pool.Insert may drop it if the pool is full.
                if (particle.Timer > particle.Duration)
                {
                    this._particles.Remove(particle.Node);
                    this.Pool.Insert(particle);
                }
            }
        }

        protected virtual void Update(GameTime gameTime, Particle particle)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (this.Damping > 0f)
            {
                // Damping is a per-millisecond factor raised to the power dt, so the decay does
                // not depend on frame length, e.g. 0.999 over 16 ms scales velocity by about
                // 0.984. A value of zero or less turns damping off.
                particle.Velocity.X *= (float)Math.Pow(this.Damping, dt);
                particle.Velocity.Y *= (float)Math.Pow(this.Damping, dt);
            }

            // Gravity is added per millisecond, while position and rotation advance by velocity
            // per second (dt × 0.001).
            particle.Velocity += this.Gravity * dt;
            particle.Position += particle.Velocity * dt * 0.001f;
            particle.Rotation += particle.AngularVelocity * dt * 0.001f;

            // update color?
            if (this.ColorMode == ParticleColorMode.Animated && this.Colors.Length > 1 && particle.Duration > 0f)
            {
                // Spreads the lifetime across the colour stops, e.g. with 3 colours c is 2, and at
                // 75% of duration t is 1.5, giving an even blend of Colors[1] and Colors[2]. Once
                // t reaches c, the last colour holds.
                var c = this.Colors.Length - 1;

                var t = particle.Timer / particle.Duration * c;
                var index = (int)t;
                var amount = t - index;
                if (index < c)
                {
                    particle.Color = this.Colors[index].ToVector4() * (1f - amount) +
                        this.Colors[index + 1].ToVector4() * amount;
                }
                else
                {
                    particle.Color = this.Colors[c].ToVector4();
                }
                
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position)
        {
            foreach (var particle in this._particles)
            {
                Draw(gameTime, spriteBatch, position, particle);
            }
        }

        protected void GetFadeColor(Particle particle, out Vector4 color)
        {
            color = particle.Color;
            float decay = particle.Duration - particle.Timer;

            if (particle.Timer < this._fadeInDuration)
                color *= particle.Timer * this._inverseFadeInDuration;
            if (decay < this._fadeOutDuration)
                color *= decay * this._inverseFadeOutDuration;
        }

        protected virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, Particle particle)
        {
            Vector4 color;
            GetFadeColor(particle, out color);

            position += particle.Position;
            position = new Vector2((int)position.X, (int)position.Y);

            if (this.AnimationMode == ParticleAnimationMode.Animated)
            {
                // All particles share one Animation, so FrameIndex is overwritten just before each
                // particle is drawn. The modes differ only in how they derive that index from the
                // particle's timer and Data.
                this.Animation.FrameIndex = (int)(particle.Timer * this.Animation.FrameTimeSpan) % this.Animation.Frames.Length;
            }
            else if (this.AnimationMode == ParticleAnimationMode.AnimatedWithRandomStartFrame)
            {
                this.Animation.FrameIndex = (int)(particle.Timer * this.Animation.FrameTimeSpan + particle.Data) % this.Animation.Frames.Length;
            }
            else if (this.AnimationMode == ParticleAnimationMode.AnimatedOverDuration)
            {
                // Maps the lifetime linearly onto the frames, e.g. 4 frames at the halfway point
                // select index 2.
                this.Animation.FrameIndex = (int)((particle.Timer / particle.Duration) * this.Animation.Frames.Length);
            }
            else if (this.AnimationMode == ParticleAnimationMode.RandomFrame)
            {
                this.Animation.FrameIndex = particle.Data;
            }

            this.Animation.Draw(gameTime, spriteBatch, position, new Color(color), particle.Rotation, 1f, SpriteEffects.None, 0f);
        }
    }

    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Rotation;
        public float AngularVelocity;
        public Vector4 Color;
        public float Scale;
        public float Timer;
        public float Duration;
        public int Data;

        public LinkedListNode<Particle> Node { get; private set; }

        public Particle()
        {
            // The particle owns its list node for its whole life, so a pooled particle reuses the
            // same node.
            this.Node = new LinkedListNode<Particle>(this);
        }
    }
}
