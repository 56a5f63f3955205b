/*
 * Composite particle effect: it forwards spawning, updating and drawing to each child effect in
 * list order, and reports the sum of their live particle counts.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Particles
{
    public class MultiParticleEffect : IParticleEffect
    {
        private List<IParticleEffect> _particleEffects = new List<IParticleEffect>();
        public List<IParticleEffect> ParticleEffects { get { return this._particleEffects; } }
        private Pool<Particle> _pool;
        /// <summary>
        /// Setting Pool pushes it only to the children present at that moment. Children added later
        /// keep their own Pool, so add children before assigning it.
        /// </summary>
        public Pool<Particle> Pool { get { return this._pool; } set { this._pool = value; foreach (var particleEffect in this._particleEffects) particleEffect.Pool = this._pool; } }

        /// <summary>
        /// The total is recomputed on every read, e.g. children holding 3 and 5 particles give 8.
        /// </summary>
        public int ParticleCount { get { var total = 0; foreach (var particleEffect in this._particleEffects) total += particleEffect.ParticleCount; return total; } }

        public void Spawn(ParticleEmitter emitter)
        {
            foreach (var particleEffect in this._particleEffects)
                particleEffect.Spawn(emitter);
        }

        public void Update(GameTime gameTime)
        {
            foreach (var particleEffect in this._particleEffects)
                particleEffect.Update(gameTime);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position)
        {
            foreach (var particleEffect in this._particleEffects)
                particleEffect.Draw(gameTime, spriteBatch, position);
        }
    }
}
