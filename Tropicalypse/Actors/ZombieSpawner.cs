/*
 * An actor with no gravity that creates zombies at its own position on a shrinking timer. The
 * countdown is in milliseconds and runs down each frame. When it reaches zero, the cooldown
 * shrinks by 10% and a zombie is created, loaded, given a random scale and tint, and added to the
 * world.
 */
using Bismuth.Framework;
using Bismuth.Framework.Environment;
using Bismuth.Framework.Helpers;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;

namespace Tropicalypse.Actors
{
    public class ZombieSpawner : Actor
    {
        private float _spawnNext;
        private float _cooldown = 20000;

        private readonly MainGame _game;
        private readonly World _world;

        public ZombieSpawner(MainGame game, World world)
        {
            _game = game;
            _world = world;

            // The first spawn comes after 2 to 20 seconds, so spawners do not fire together.
            _spawnNext = _cooldown * RandomHelper.GetFloat(0.1f, 1.0f);

            Body.IgnoreGravity = true;
        }

        public override void Update(GameTime gameTime)
        {
            float frameTime = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (_spawnNext > 0f)
            {
                _spawnNext -= frameTime;
            }

            if (_spawnNext <= 0f)
            {
                // Starting at 20000 ms, the cooldown drops below 2000 after 22 spawns. It then
                // resets to 5000, and 5000 × 0.9^9 ≈ 1937 drops below 2000 again, so later gaps
                // cycle between about 2 and 5 seconds.
                _cooldown *= 0.9f;
                if (_cooldown < 2000)
                {
                    _cooldown = 5000;
                }

                _spawnNext = _cooldown * RandomHelper.GetFloat(0.9f, 1.0f);

                Zombie zombie = new Zombie(_game);
                zombie.Position = Position;
                // Must come before the Visual is touched, because LoadContent creates it.
                zombie.LoadContent();

                zombie.Visual.Scale = RandomHelper.GetFloat(0.6f, 0.9f);

                // Each channel is drawn from 190 to 255, giving pale, slightly varied tints.
                Color color = default(Color);
                color.A = 255;
                color.R = (byte)RandomHelper.GetInt(190, 255);
                color.G = (byte)RandomHelper.GetInt(190, 255);
                color.B = (byte)RandomHelper.GetInt(190, 255);

                SetColor(zombie.Visual, color);

                _world.Add(zombie);
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Walks the whole visual tree recursively so every part of the zombie gets the same tint.
        /// </summary>
        public void SetColor(IVisual visual, Color color)
        {
            visual.Color = color;

            foreach (IVisual child in visual.Children)
            {
                SetColor(child, color);
            }
        }
    }
}
