/*
 * Declares the contract for particle effects, which ParticleEffectReferenceAsset loads through the
 * content manager. An effect takes particles from a Pool of Particle objects, spawns them from an
 * emitter, moves them each update and draws them at a position. The enums name options for initial
 * velocity, sprite animation and color.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Bismuth.Framework.Particles
{
    public interface IParticleEffect
    {
        Pool<Particle> Pool { get; set; }
        int ParticleCount { get; }

        void Spawn(ParticleEmitter emitter);
        void Update(GameTime gameTime);
        void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position);
    }

    public enum InitialVelocityType
    {
        Angle,
        AwayFromCenter
    }

    public enum ParticleAnimationMode
    {
        Animated,
        AnimatedWithRandomStartFrame,
        AnimatedOverDuration,
        RandomFrame
    }

    public enum ParticleColorMode
    {
        Animated,
        Random,
    }
}
