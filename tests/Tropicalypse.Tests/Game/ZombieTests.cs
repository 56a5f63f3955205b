/*
 * Checks the zombies in the battle. It covers the spawner's fade-in and look, walking to the girl
 * and eating her, and arrows that stick in the part they hit and take health. It also covers death
 * with its storyboard and score, and heads knocked off by a seeded chance. Zombie and Shoot put a
 * zombie or an arrow straight into the world at a known spot. They then step the game a few
 * frames, so physics and collisions have run before the test looks.
 */
using System.Linq;
using Bismuth.Framework.Helpers;
using Bismuth.Framework.Platformer;
using Bismuth.Framework.Sprites;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Tropicalypse.Actors;
using Xunit;
using static Tropicalypse.Tests.Game.GameRunner;

namespace Tropicalypse.Tests.Game
{
    public class ZombieTests
    {
        /// <summary>
        /// A zombie made and added the way ZombieSpawner does it, just above the ground.
        /// </summary>
        private static Zombie Zombie(MainGame game, float x)
        {
            // Y 990 is ten above the ground at 1000, so the zombie settles there during the ten
            // frames.
            var zombie = new Zombie(game) { Position = new Vector2(x, 990) };
            zombie.LoadContent();
            game.BattleScene.World.Add(zombie);
            Steps(game, 10);
            return zombie;
        }

        /// <summary>
        /// An arrow as the girl shoots it, flying level from the left at a part of the zombie.
        /// </summary>
        private static Arrow Shoot(MainGame game, Zombie zombie, string part)
        {
            // The part is found by the name of the collision visual's parent, and the arrow aims
            // at the centre of that parent's bounds.
            var bounds = zombie.CollisionVisuals.First(c => c.Parent.Name == part).Parent.GetTransformedBounds();
            var target = (bounds.Min + bounds.Max) / 2;
            var arrow = new Arrow(game);
            arrow.LoadContent();
            game.BattleScene.World.Add(arrow);
            arrow.Body.Velocity = new Vector2(2500, 0);
            // Starting 60 short of the centre and flying level, the arrow must reach the part
            // within the three frames.
            arrow.Position = target - new Vector2(60, 0);
            // With gravity ignored, the arrow keeps its level line to the target.
            arrow.Body.IgnoreGravity = true;
            Steps(game, 3);
            return arrow;
        }

        [Fact]
        public void SpawnedZombiesFadeInWalkToTheGirlAndEatHer()
        {
            Run(game =>
            {
                var player = BattleTests.Battle(game);
                Zombie zombie = null;
                // The spawner is given up to 1300 frames, about 21 seconds at 16 ms a frame.
                for (int i = 0; i < 1300 && zombie == null; i++)
                {
                    Step(game);
                    zombie = game.BattleScene.World.Actors.OfType<Zombie>().FirstOrDefault();
                }
                Assert.NotNull(zombie);
                Step(game);
                // One frame after spawning, the zombie is still almost transparent.
                Assert.True(zombie.Visual.Opacity < 0.1f);
                Assert.InRange(zombie.Visual.Scale, 0.6f, 0.9f);
                // The scale and the first child's green component fall within these ranges.
                Assert.InRange(zombie.Visual.Children[0].Color.G, (byte)190, (byte)255);
                Assert.Equal(AnimationState.Playing, zombie.WalkStoryboard.State);

                Steps(game, 70);
                // After 70 more frames the fade-in is complete.
                Assert.Equal(1f, zombie.Visual.Opacity);

                // One on her ground walks up to her.
                var walker = Zombie(game, player.Position.X + 600);
                Steps(game, 60);
                // Starting 600 to her right, it has covered at least 10 units toward her and faces
                // left.
                Assert.True(walker.Position.X < player.Position.X + 590);
                Assert.Equal(RunDirection.Left, walker.RunDirection);

                // Next to her it stops and eats: blood, health falls, her textures darken.
                var eater = Zombie(game, player.Position.X + 50);
                player.Health = 71;
                Steps(game, 20);
                Assert.Equal(0f, eater.Body.Velocity.X);
                // Health is set to 71 just before, so reaching 70 or less shows that eating does
                // damage.
                Assert.True(player.Health <= 70);
                Assert.True(game.BattleScene.ParticleEffects.Blood.ParticleCount > 0);
                var legs = (SpriteVisual)VisualTreeHelper.FindVisual(player.Visual, "Legs");
                // At this health her legs are drawn with the second of her textures.
                Assert.Same(player.Texture[1], ((SpriteFrame)legs.Sprite).Texture);

                player.Health = 31;
                Steps(game, 20);
                // After health drops from 31, the third texture is used.
                Assert.Same(player.Texture[2], ((SpriteFrame)legs.Sprite).Texture);

                player.Health = 1;
                Steps(game, 40);
                Assert.True(player.IsKilled);
                // Health does not go below 0, and the dead girl's visual is turned.
                Assert.Equal(0f, player.Health);
                Assert.NotEqual(0f, player.Visual.Rotation);
            });
        }

        [Fact]
        public void AnArrowSticksInThePartItHitsAndTakesItsValueOffTheZombie()
        {
            Run(game =>
            {
                var player = BattleTests.Battle(game);
                var zombie = Zombie(game, player.Position.X + 600);
                var arrow = Shoot(game, zombie, "Body");

                var part = Assert.IsType<CollisionVisual>(arrow.Visual.Parent);
                Assert.Equal("Body_35", part.Name);
                // The zombie's health ends at 65 after this single hit.
                Assert.Equal(65f, zombie.Health);
                Assert.Contains(arrow, zombie.HitArrows);
                // The arrow is kept in the zombie's HitArrows and is no longer among the world's
                // actors.
                Assert.DoesNotContain(arrow, game.BattleScene.World.Actors);

                // The stuck arrow moves with the part; blood springs from the wound.
                var stuck = arrow.Visual.WorldPosition;
                Steps(game, 30);
                Assert.NotEqual(stuck, arrow.Visual.WorldPosition);
                Assert.True(game.BattleScene.ParticleEffects.BloodSpring.ParticleCount > 0);
            });
        }

        [Fact]
        public void AZombieWithoutHealthDiesScoresAndIsRemovedWhenItsStoryboardEnds()
        {
            Run(game =>
            {
                var player = BattleTests.Battle(game);
                var zombie = Zombie(game, player.Position.X + 600);
                zombie.Health = 20;
                // One leg hit is enough to kill a zombie with 20 health.
                Shoot(game, zombie, "Legs");

                Assert.True(zombie.IsKilled);
                // The kill scores one point at once.
                Assert.Equal(1, player.Score);
                Assert.Equal(AnimationState.Playing, zombie.DieStoryboard[zombie.DieStoryboardIndex].State);
                Step(game);
                // A dead zombie stops walking.
                Assert.Equal(0f, zombie.Body.Velocity.X);

                Steps(game, 40);
                // It stays in the world while the death storyboard plays, for between 40 and 80
                // frames.
                Assert.Contains(zombie, game.BattleScene.World.Actors);
                Steps(game, 40);
                Assert.DoesNotContain(zombie, game.BattleScene.World.Actors);
                // Removing the zombie does not score a second time.
                Assert.Equal(1, player.Score);
            });
        }

        [Fact]
        public void NowAndThenAKillingHeadShotKnocksTheHeadOff()
        {
            Run(game =>
            {
                var player = BattleTests.Battle(game);
                // A fixed seed makes the chance of a knocked-off head repeat the same way on every
                // run.
                RandomHelper.SetSeed(7);
                Head head = null;
                for (int i = 0; i < 200 && head == null; i++)
                {
                    var zombie = Zombie(game, player.Position.X + 600);
                    zombie.Health = 1;
                    Shoot(game, zombie, "Head");
                    head = game.BattleScene.World.Actors.OfType<Head>().FirstOrDefault();
                    // Each try's zombie is removed so the next one starts alone.
                    game.BattleScene.World.Remove(zombie);
                }

                Assert.NotNull(head);
                Assert.Equal("Head", head.Visual.Name);
                // The head's visual has no parent, so it moves with the Head actor, apart from the
                // zombie.
                Assert.Null(head.Visual.Parent);

                // It falls, bounces off the ground and fades away.
                bool bounced = false;
                for (int i = 0; i < 120; i++)
                {
                    float y = head.Body.Velocity.Y;
                    Step(game);
                    // A bounce is a frame that starts falling, with Y velocity above 0, and ends
                    // rising.
                    bounced |= y > 0 && head.Body.Velocity.Y < 0;
                }
                Assert.True(bounced);
                Steps(game, 250);
                // After 250 more frames the head has begun to fade.
                Assert.True(head.Visual.Opacity < 1);
                Steps(game, 150);
                // It leaves the world within 150 frames after that.
                Assert.DoesNotContain(head, game.BattleScene.World.Actors);
            });
        }
    }
}
