/*
 * An arrow actor that flies until it lands or strikes a zombie. While airborne, its sprite turns
 * to face its velocity, and each update it tests every zombie in the battle scene world. On a hit,
 * it attaches its visual to the struck part, leaves the world, damages the zombie and may break
 * off the head. On the ground, it picks one of four hit sprites once, fades out, then removes
 * itself. LoadContent must run before Update, since it sets Visual and the hit frames, while
 * UpdateBloodSplatter is driven separately by its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bismuth.Framework;
using Bismuth.Framework.Audio;
using Bismuth.Framework.Content;
using Bismuth.Framework.Environment;
using Bismuth.Framework.Graphics;
using Bismuth.Framework.Particles;
using Bismuth.Framework.Physics;
using Bismuth.Framework.Platformer;
using Bismuth.Framework.Scenes;
using Bismuth.Framework.Sprites;
using Bismuth.Framework.Visuals;
using Bismuth.Framework.Helpers;
using Microsoft.Xna.Framework.Media;
using Tropicalypse.Audio;

namespace Tropicalypse.Actors
{
    public enum RunDirection
    {
        Left = -1,
        Right = 1
    }

    public class Arrow : PlatformActor
    {
        public new MainGame Game
        {
            get
            {
                return base.Game;
            }
        }

        public ParticleEmitter BloodParticleEmitter;
        public ParticleEmitter BloodSplatterParticleEmitter;
        /// <summary>
        /// Filled by LoadContent from frames "ArrowHit0" to "ArrowHit3" and indexed with
        /// RandomHelper.GetInt(0, 4).
        /// </summary>
        private SpriteFrame[] ArrowHit = new SpriteFrame[4];
        /// <summary>
        /// Opacity while grounded, falling 0.0005 per millisecond, so it goes from 1 to 0 in about
        /// 2000 ms.
        /// </summary>
        private float _fadeOut = 1.0f;
        /// <summary>
        /// Grows 0.00025 per millisecond in UpdateBloodSplatter; emitting stops once it reaches
        /// 0.2, after about 800 ms of calls.
        /// </summary>
        private float _regenTime;
        /// <summary>
        /// Makes sure the landing sprite is picked only once rather than reshuffled every frame.
        /// </summary>
        private bool _hitArrowSet = false;
        
        public Arrow( MainGame game )
            : base( game )
        {
            DropShadowScale = 0.3f;

            BloodParticleEmitter = new ParticleEmitter();
            BloodSplatterParticleEmitter = new ParticleEmitter();
        }

        public void LoadContent()
        {
            Visual = Game.ContentManager.Load<IVisual>("Visuals/Arrow", true);
            Visual.Scale = 1.0f;

            for ( int i = 0; i < 4; i++ )
            {
                ArrowHit[i] = Game.ContentManager.Load<SpriteFrame>("SpriteSheets/Girl", "ArrowHit" + i );
            }

            // Reads effects from Game.BattleScene, so that scene must be loaded before this call.
            BloodParticleEmitter.ParticleEffect = Game.BattleScene.ParticleEffects.BloodSpring;
            BloodSplatterParticleEmitter.ParticleEffect = Game.BattleScene.ParticleEffects.BloodSplatter;
        }

        public override void Update( GameTime gameTime )
        {
            base.Update( gameTime );
            float elapsed = ( float ) gameTime.ElapsedGameTime.TotalMilliseconds;
            #region Ground
            if ( IsOnGround )
            {
                if ( !_hitArrowSet )
                {
                    ( ( SpriteVisual ) Visual ).Sprite = ArrowHit[RandomHelper.GetInt(0, 4)];
                    _hitArrowSet = true;
                }
                if ( _fadeOut > 0 )
                    _fadeOut -= ( elapsed * 0.0005f );
                
                if ( _fadeOut <= 0 )
                {
                    // Clamps overshoot so opacity never goes negative; for example, 0.005 minus 16
                    // ms times 0.0005 gives -0.003, which becomes 0.
                    _fadeOut = 0;
                    World.Remove(this);
                }
                Visual.Opacity = _fadeOut;
                // Keeps a landed arrow from sliding while it fades.
                Body.Velocity = Vector2.Zero;
            }
            else
            {
                // Atan2 gives the flight angle; velocity (1, 1) yields pi/4.
                Visual.Rotation = ( float ) Math.Atan2( Body.Velocity.Y, Body.Velocity.X );
            }
            #endregion
            Visual.Position = Position;
            VisualTreeHelper.Update(Visual, gameTime);

            #region Zombies
            if ( !IsOnGround )
            {
                foreach ( Actor a in Game.BattleScene.World.Actors )
                {
                    Zombie z = a as Zombie;
                    if ( z != null )
                    {
                        // The zombie's local bounding box is shifted to world space as a coarse
                        // test before the per-part test.
                        if ((z.BoundingBox + z.Body.Position).Contains(Body.Position))
                        {
                            // Tries the midpoint of the last step first, then falls back to the
                            // current position.
                            Vector2 p = ( Body.Position + Body.PreviousPosition ) * 0.5f;
                            CollisionVisual cv = z.GetCollisionVisual(p);
                            if ( cv == null )
                            {
                                p = Body.Position;
                                cv = z.GetCollisionVisual(p);
                            }
                            if ( cv != null )
                            {
                                Position = p;
                                Visual.Position = p;
                                Game.SoundManager.GetCue(SfxNames.Hit).Play();

                                // hittingy
                                cv.AttachVisual(Visual);
                                // The actor leaves the world, but its visual stays as a child of
                                // the hit part.
                                World.Remove(this);

                                // damagey
                                z.HitArrows.Add(this);
                                z.Health -= cv.HitValue;
                                // Sets rather than adds knockback; an arrow moving at 500 leaves
                                // the zombie moving at 150.
                                z.Body.Velocity.X = Body.Velocity.X * 0.3f;

                                ( ( SpriteVisual ) Visual).Sprite = ArrowHit[RandomHelper.GetInt(0, 4)];

                                // Only a roll of 0 severs the head, and only on a lethal hit to a
                                // part whose parent is named "Head".
                                int headOffRoll = RandomHelper.GetInt(0, 20);

                                if ( z.Health <= 0 && headOffRoll == 0 && cv.Parent.Name == "Head" )
                                {
                                    IVisual branch = VisualTreeHelper.FindVisual(z.Visual, "Head");
                                    // The arrow is already removed, so leaving the loop just skips
                                    // the severing.
                                    if ( branch == null ) break;

                                    Head head = new Head(Game);
                                    head.Body.Velocity = Body.Velocity * RandomHelper.GetFloat(0.1f, 0.2f);
                                    head.Position = branch.WorldPosition;

                                    branch.Parent.Children.Remove(branch);
                                    // The branch no longer sits under the zombie root, so it takes
                                    // that root's scale and flip directly.
                                    branch.Scale = z.Visual.Scale;
                                    branch.FlipH = z.Visual.FlipH;
                                    foreach ( IVisual child in branch.Children )
                                    {
                                        // Folds the origin into child offsets so zeroing it below
                                        // leaves the children in place.
                                        child.Position += branch.Origin;
                                    }
                                    branch.Origin = Vector2.Zero;
                                    head.Visual = branch;
                                    head.Position += branch.Origin;
                                    World.Add(head);
                                }
                                // An arrow damages at most one zombie per update.
                                break;
                            }
                        }
                    }
                }
            }
            #endregion

            #region Respawn
            // Arrows that fall past Y 1100 are discarded.
            if ( Body.Position.Y > 1100 )
                World.Remove( this );
            #endregion
        }

        public void UpdateBloodSplatter( GameTime gameTime )
        {
            float elapsed = ( float ) gameTime.ElapsedGameTime.TotalMilliseconds;
            _regenTime += ( elapsed * 0.00025f );

            if ( _regenTime < 0.2f )
            {
                BloodParticleEmitter.Update( gameTime );
                BloodParticleEmitter.Position = Visual.WorldPosition;
                BloodParticleEmitter.Rotation = Visual.WorldRotation - MathHelper.PiOver2;
                // Spawn rate climbs from 8 toward 38; at _regenTime 0.1 it is 23. The emitter is
                // not deactivated here once the window ends.
                BloodParticleEmitter.SpawnRate = 8 + 30 * ( _regenTime / 0.2f );
                BloodParticleEmitter.IsActive = true;
            }
        }
    }
}
