/*
 * Keeps an actor standing on the platforms known to the battle scene's collision manager. Each
 * Update runs the base actor update first. It then judges ground contact against the platform
 * found the frame before: leaving that platform's horizontal span drops contact, and colliding
 * with it between the previous and current positions gains contact. While on the ground the body
 * is put onto the platform surface with no vertical velocity. Last, the platform under the new
 * position is looked up for the next frame.
 */
using Bismuth.Framework;
using Bismuth.Framework.Environment;
using Bismuth.Framework.Input;
using Bismuth.Framework.Platformer;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Tropicalypse.Actors
{
    public class PlatformActor : Actor
    {
        /// <summary>
        /// Scale used by BattleScene.DrawDropShadow when drawing this actor's shadow.
        /// </summary>
        public float DropShadowScale = 0.7f;

        public MainGame Game
        {
            get;
            private set;
        }

        public IVisual Visual
        {
            get;
            set;
        }

        public Platform CurrentPlatform
        {
            get;
            private set;
        }

        public RunDirection RunDirection
        {
            get;
            set;
        }

        public bool IsRunning
        {
            get;
            set;
        }

        public bool IsOnGround
        {
            get;
            set;
        }

        public PlatformActor(MainGame game)
        {
            Game = game;
            RunDirection = RunDirection.Right;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Requires Game.BattleScene to be loaded, since its CollisionManager provides the
            // platforms.
            CollisionManager cm = Game.BattleScene.CollisionManager;

            if (CurrentPlatform != null)
            {
                if (!CurrentPlatform.IsInside(Body.Position.X))
                {
                    IsOnGround = false;
                }
                else if (CurrentPlatform.IsColliding(Body.Position, Body.PreviousPosition))
                {
                    IsOnGround = true;
                }
            }

            if (IsOnGround)
            {
                // Puts the body exactly on the surface at its X, so it follows slopes and cannot
                // sink through.
                Body.Position.Y = CurrentPlatform.GetY(Body.Position.X);
                Body.Velocity.Y = 0f;
            }

            // Looked up after the snap, so the stored platform is the one under the final position
            // for this frame; DrawDropShadow also reads it.
            CurrentPlatform = cm.GetPlatformBelow(Body.Position);

            if (CurrentPlatform == null)
            {
                IsOnGround = false;
            }
        }
    }
}
