/*
 * An enemy that walks toward the player, bites at close range, and plays a random death animation
 * before leaving the world. LoadContent must run before Update. It loads the visual and five
 * storyboards bound to it, starts the walk, eating and reach-out storyboards, and reads hit values
 * from collision visual names. Each Update fades the zombie in, then eats, reaches out, dies or
 * walks depending on where it stands relative to the player, and sets its horizontal velocity.
 * Once health reaches zero, death is triggered once, and the actor removes itself when that
 * storyboard finishes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Bismuth.Framework;
using Bismuth.Framework.Helpers;
using Bismuth.Framework.Platformer;
using Bismuth.Framework.Storyboarding;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Tropicalypse.Audio;

namespace Tropicalypse.Actors
{
    public class Zombie : PlatformActor
    {
        public Storyboard WalkStoryboard
        {
            get;
            set;
        }

        /// <summary>
        /// Two alternative death animations; one is picked at random when the zombie dies.
        /// </summary>
        public Storyboard[] DieStoryboard = new Storyboard[2];
        public Storyboard EatingStoryboard;
        public Storyboard ReachOutStoryboard;

        public BoundingBox2D BoundingBox;

        public List<CollisionVisual> CollisionVisuals = new List<CollisionVisual>();
        public List<Arrow> HitArrows = new List<Arrow>();

        /// <summary>
        /// -1 means no death animation has been picked yet; the Health check needs this so death
        /// triggers only once.
        /// </summary>
        public int DieStoryboardIndex = -1;

        public float Health
        {
            get;
            set;
        }

        public bool IsKilled;

        private float WalkSpeed;

        /// <summary>
        /// Milliseconds until the next bite; one bite lands every 250 ms of contact.
        /// </summary>
        private float _eatingCounter = 250;

        /// <summary>
        /// Opacity ramp from 0 to 1 applied to the visual.
        /// </summary>
        private float _fadeIn;

        public Zombie(MainGame game)
            : base(game)
        {
            Health = 100;
            // NextDouble is in [0, 1), so WalkSpeed falls in [50, 150).
            WalkSpeed = (float)r.NextDouble() * 100 + 50;

            // Direction used while the zombie is more than 200 units above the player, where 1
            // means left.
            _randomDirection = RandomHelper.GetInt(0, 2);

            BoundingBox = new BoundingBox2D(-300, -500, 300, 100);
        }

        public void LoadContent()
        {
            Visual = Game.ContentManager.Load<IVisual>("Visuals/Zombie", true);
            Visual.Scale = 0.8f;

            WalkStoryboard = Game.ContentManager.Load<Storyboard>("Storyboards/Zombie", "Zombie", true);
            DieStoryboard[0] = Game.ContentManager.Load<Storyboard>("Storyboards/Zombie", "Die", true);
            DieStoryboard[1] = Game.ContentManager.Load<Storyboard>("Storyboards/Zombie", "Death", true);
            EatingStoryboard = Game.ContentManager.Load<Storyboard>("Storyboards/Zombie", "Eating", true);
            ReachOutStoryboard = Game.ContentManager.Load<Storyboard>("Storyboards/Zombie", "ReachOut", true);

            WalkStoryboard.Visual = Visual;
            // Scales animation speed to walk speed, e.g. WalkSpeed 75 plays the walk at 0.75 of
            // its FPS.
            WalkStoryboard.FPS *= WalkSpeed / 100;
            WalkStoryboard.Initialize();
            WalkStoryboard.Play();

            DieStoryboard[0].Visual = Visual;
            DieStoryboard[0].Initialize();
            DieStoryboard[1].Visual = Visual;
            DieStoryboard[1].Initialize();

            EatingStoryboard.Visual = Visual;
            EatingStoryboard.Initialize();
            // The eating and reach-out storyboards are started here, but they only advance in
            // frames where Update calls them.
            EatingStoryboard.Play();

            ReachOutStoryboard.Visual = Visual;
            ReachOutStoryboard.Initialize();
            ReachOutStoryboard.Play();

            CollisionVisualTreeHelper.GetAll(Visual, CollisionVisuals);

            foreach (CollisionVisual collisionVisual in CollisionVisuals)
            {
                // A name such as "Head_2.5" gives HitValue 2.5; names without an underscore keep
                // the default value. InvariantCulture makes '.' the decimal separator.
                string[] name = collisionVisual.Name.Split('_');
                if (name.Length > 1)
                {
                    collisionVisual.HitValue = float.Parse(name[1], CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Returns the first collision visual in list order that contains the point, or null if
        /// none does.
        /// </summary>
        public CollisionVisual GetCollisionVisual(Vector2 point)
        {
            foreach (CollisionVisual cv in CollisionVisuals)
            {
                if (cv.IsColliding(point))
                {
                    return cv;
                }
            }

            return null;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            float frameTime = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (_fadeIn < 1.0f)
            {
                // Frame time is in milliseconds, so the fade takes about one second.
                _fadeIn += frameTime * 0.001f;
                if (_fadeIn > 1.0f)
                {
                    _fadeIn = 1.0f;
                }

                Visual.Opacity = _fadeIn;
            }

            IsRunning = false;
            bool reach = false;

            // Eating
            Player player = Game.BattleScene.Player;
            // True when the zombie is within 100 units of the player horizontally and no more than
            // 200 units above the player. For example, with the player at (1000, 700), a zombie at
            // (1050, 650) qualifies.
            if (Body.Position.Y > player.Body.Position.Y - 200 && Body.Position.X > player.Body.Position.X - 100 && Body.Position.X < player.Body.Position.X + 100)
            {
                Body.Velocity.X = 0f;
                reach = true;

                // Within 100 units below the player it eats; further below it reaches out. The
                // example zombie at Y 650 is below 800, so it eats.
                if (Body.Position.Y < player.Body.Position.Y + 100)
                {
                    EatingStoryboard.Update(gameTime);
                    // The counter is not reset on leaving range, so partial progress toward the
                    // next bite carries over.
                    _eatingCounter -= frameTime;
                    if (_eatingCounter <= 0)
                    {
                        _eatingCounter = 250;
                        // A dying zombie keeps counting down but no longer deals damage.
                        if (!IsKilled)
                        {
                            player.TakeDamage();
                        }
                    }
                }
                else
                {
                    ReachOutStoryboard.Update(gameTime);
                }
            }

            if (IsKilled)
            {
                // Dying stops walking; the eating block above can still run in the same frame.
                DieStoryboard[DieStoryboardIndex].Update(gameTime);
                Body.Velocity.X = 0f;
            }
            else if (!reach)
            {
                WalkStoryboard.Update(gameTime);

                // Y grows downward, so this means the zombie is more than 200 units above the
                // player and wanders its random way instead of chasing.
                if (Body.Position.Y < player.Body.Position.Y - 200)
                {
                    RunDirection = _randomDirection == 1 ? RunDirection.Left : RunDirection.Right;
                }
                else if (Game.BattleScene.Player.Body.Position.X < Body.Position.X)
                {
                    RunDirection = RunDirection.Left; 
                }
                else
                {
                    RunDirection = RunDirection.Right;
                }

                if (RunDirection == RunDirection.Right)
                {
                    Body.Velocity.X = WalkSpeed;
                }
                if (RunDirection == RunDirection.Left)
                {
                    Body.Velocity.X = -WalkSpeed;
                }
            }

            Visual.Position = Position;
            // The visual is mirrored whenever the zombie faces right.
            Visual.FlipH = RunDirection == RunDirection.Right;

            VisualTreeHelper.Update(Visual, gameTime);

            foreach (Arrow arrow in HitArrows)
            {
                arrow.UpdateBloodSplatter(gameTime);
            }

            if (Health <= 0 && DieStoryboardIndex < 0)
            {
                // Next(2) returns 0 or 1, choosing one of the two death storyboards; setting the
                // index also blocks this branch on later frames.
                DieStoryboardIndex = r.Next (DieStoryboard.Length);
                Game.BattleScene.Player.Score++;
                IsKilled = true;
                DieStoryboard[DieStoryboardIndex].Play();
                Game.SoundManager.GetCue(SfxNames.Death).Play();
            }

            // Removal waits for the chosen death animation to reach Finished.
            if (IsKilled && DieStoryboard[DieStoryboardIndex].State == Bismuth.Framework.Sprites.AnimationState.Finished)
            {
                World.Remove(this);
            }
        }

        /// <summary>
        /// One generator shared by all zombies, so zombies created in quick succession still get
        /// different speeds.
        /// </summary>
        static Random r = new Random();

        private int _randomDirection;
    }
}
