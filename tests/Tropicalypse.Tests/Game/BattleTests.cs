/*
 * Plays the battle scene frame by frame through GameRunner, with held keys in place of the
 * devices. It checks the girl's running, jumping and platform landing, the arrows she fires, the
 * HUD pixels, the per-frame input snapshots and the letterboxing for other window shapes. Battle
 * is a shared start that other tests use too: a Space press on the title screen, the fade, then 40
 * frames to land. Draw renders the current scene into the 1280x720 back buffer and reads it back,
 * and Region cuts a rectangle out of that row-major pixel array.
 */
using System;
using System.Linq;
using Bismuth.Framework.Input;
using Bismuth.Framework.Sprites;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Tropicalypse.Actors;
using Xunit;
using static Tropicalypse.Tests.Game.GameRunner;

namespace Tropicalypse.Tests.Game
{
    public class BattleTests
    {
        /// <summary>
        /// Starts the battle from the title screen and lets the girl land on the ground.
        /// </summary>
        internal static Player Battle(MainGame game)
        {
            ChangeSceneWith(game, Keys.Space);
            // She enters at a height of 700 and needs these frames to fall onto the ground at
            // 1000.
            Steps(game, 40);
            return game.BattleScene.Player;
        }

        [Fact]
        public void TheGirlRunsJumpsOntoAPlatformAndWalksOffItsEnd()
        {
            Run(game =>
            {
                var player = Battle(game);
                Assert.True(player.IsOnGround);
                Assert.Equal(1000f, player.Position.Y);
                // The braid's last body is kept to show that running swings it.
                var braid = player.Braid.Bodies.Last().Position;

                Steps(game, 50, Keys.Right);
                // Fifty frames to the right carry her from 2200 by about 390 units, some 7.8 units
                // a frame.
                Assert.InRange(player.Position.X, 2590f, 2600f);
                Assert.False(player.Visual.FlipH);
                Assert.Equal(AnimationState.Playing, player.RunStoryboard.State);
                Assert.NotEqual(braid, player.Braid.Bodies.Last().Position);
                // The camera follows, keeping the level's left edge out of the picture.
                Assert.True(game.BattleScene.Camera.WorldTransform.Translation.X < -1000);

                // Space is pressed together with Right so the jump starts from a run, and she is
                // off the ground within that same frame.
                Step(game, Keys.Right, Keys.Space);
                Assert.False(player.IsOnGround);
                Steps(game, 20, Keys.Right);
                // Y grows downward, so after 20 frames she is higher than the platform's top at
                // 790.
                Assert.True(player.Position.Y < 790);
                Assert.NotEqual(0f, player.JumpStoryboard.FrameTime);

                Steps(game, 40);
                Assert.True(player.IsOnGround);
                // Landing sets her exactly on the platform's top.
                Assert.Equal(790f, player.Position.Y);

                // Platform3 ends at x 3012: running on, she falls back to the ground.
                Steps(game, 40, Keys.Right);
                Steps(game, 30);
                Assert.True(player.Position.X > 3012);
                Assert.Equal(1000f, player.Position.Y);

                Steps(game, 200, Keys.Right);
                // The level stops her at exactly 4300 however long Right is held.
                Assert.Equal(4300f, player.Position.X);

                Steps(game, 5, Keys.Left);
                // Five frames to the left are enough to turn the visual round.
                Assert.True(player.Visual.FlipH);
            });
        }

        [Fact]
        public void FireShootsAnArrowFromTheGunThatFliesLandsAndFades()
        {
            Run(game =>
            {
                var player = Battle(game);
                var arm = player.Visual.Children.First(v => v.Name == "ArmUpper");
                float level = arm.Rotation;
                Steps(game, 3, Keys.Down);
                // Each frame with Down held turns the arm by 0.1.
                Assert.Equal(level + 0.3f, arm.Rotation, 4);

                var gun = Bismuth.Framework.Visuals.VisualTreeHelper.FindVisual(player.Visual, "GunMouth").WorldPosition;
                // A frame with no keys held comes between, so the X below is a fresh press.
                Step(game);
                Step(game, Keys.X);
                Assert.Equal(AnimationState.Playing, player.ShootStoryboard.State);
                var arrow = game.BattleScene.World.Actors.OfType<Arrow>().Single();
                Assert.Equal(2500f, arrow.Body.Velocity.Length(), 1);
                // The arm points down, so the arrow leaves at full speed with a downward part.
                Assert.True(arrow.Body.Velocity.Y > 0);

                Step(game);
                // After one frame, the arrow's previous position still lies within 60 units of the
                // gun mouth measured before the shot.
                Assert.True(Vector2.Distance(gun, arrow.Body.PreviousPosition) < 60);
                float fall = arrow.Body.Velocity.Y;
                Step(game);
                Assert.True(arrow.Body.Velocity.Y > fall);
                // The arrow's visual is turned each frame to match its direction of flight.
                Assert.Equal((float)Math.Atan2(arrow.Body.Velocity.Y, arrow.Body.Velocity.X), arrow.Visual.Rotation, 4);

                Steps(game, 30);
                Assert.True(arrow.IsOnGround);
                Assert.Equal(1000f, arrow.Position.Y);
                Steps(game, 30);
                // Thirty frames after landing, the arrow is part way through fading out.
                Assert.InRange(arrow.Visual.Opacity, 0.01f, 0.9f);
                Steps(game, 120);
                // After 120 more frames it has left the world.
                Assert.DoesNotContain(arrow, game.BattleScene.World.Actors);
            });
        }

        [Fact]
        public void HudShowsHealthScoreShadowsAndGameOver()
        {
            Run(game =>
            {
                var player = Battle(game);
                var pixels = Draw(game);
                // Health top left and the score top right are white digits; the drop shadow lies
                // beside the girl's feet.
                Assert.Contains(Region(pixels, 0, 0, 150, 60), c => c == Color.White);
                // The window is 1280 wide, so x from 1230 to 1279 is the top right corner.
                Assert.Contains(Region(pixels, 1230, 0, 50, 60), c => c == Color.White);
                // A world point beside her feet goes through the camera and then the resolution
                // transform to reach a window pixel.
                var feet = Vector2.Transform(player.Position + new Vector2(60, 5), game.BattleScene.Camera.WorldTransform * game.ResolutionManager.TransformMatrix);
                // The pixel index is the row times 1280 plus the column.
                Assert.Equal(new Color(32, 32, 32), pixels[(int)feet.Y * 1280 + (int)feet.X]);
                // While she lives, the middle of the screen holds none of the game-over red.
                Assert.DoesNotContain(Region(pixels, 600, 340, 80, 40), c => c == new Color(160, 16, 16));

                player.Health = 1;
                // With health at 1 a single hit kills her, and the next draw fills the middle with
                // the game-over red.
                player.TakeDamage();
                pixels = Draw(game);
                Assert.True(player.IsKilled);
                Assert.All(Region(pixels, 600, 340, 80, 40), c => Assert.Equal(new Color(160, 16, 16), c));
            });
        }

        [Fact]
        public void BismuthGameMovesTheInputSnapshotsOnEachFrame()
        {
            Run(game =>
            {
                // One Update a frame, whatever the time since the last one.
                game.IsFixedTimeStep = false;
                // The first player's Jump input reads the snapshots that InputState holds.
                var jump = game.PlayerInputs[0].Jump;
                InputState.Update(Framework.InputTests.Pressing(Keys.Space));
                // Space is down now and was up in the previous snapshot, so it counts as pressed
                // once.
                Assert.True(jump.IsPressedOnce);

                game.RunOneFrame();

                Assert.True(InputState.GetPreviousState().KeyboardState.IsKeyDown(Keys.Space));
                // The frame moved the Space snapshot into the previous one, so the press no longer
                // counts as new.
                Assert.False(jump.IsPressedOnce);
            });
        }

        [Fact]
        public void OtherWindowShapesKeepTheVirtualPictureWholeAndCentred()
        {
            Run(game =>
            {
                game.ResolutionManager.SetDisplayResolution(1000, 1000, false);
                game.ResolutionManager.ApplyChanges();

                var transform = game.ResolutionManager.TransformMatrix;
                var topLeft = Vector2.Transform(Vector2.Zero, transform);
                var bottomRight = Vector2.Transform(new Vector2(1920, 1080), transform);
                Assert.Equal(0f, topLeft.X, 3);
                // 1920x1080 shrinks by 1000/1920 to 1000x562.5, which leaves (1000 - 562.5) / 2 =
                // 218.75 above and below.
                Assert.Equal(218.75f, topLeft.Y, 3);
                Assert.Equal(1000f, bottomRight.X, 3);
                Assert.Equal(781.25f, bottomRight.Y, 3);
                // The virtual viewport keeps its 1920 width whatever the window's shape.
                Assert.Equal(1920, game.ResolutionManager.GetVirtualViewport().Width);
            });
        }

        internal static Color[] Draw(MainGame game)
        {
            // The draw uses zero total time and one 16 ms frame, the same as Step uses for
            // updates.
            game.SceneManager.Draw(new GameTime(TimeSpan.Zero, Frame));
            // 1280x720 matches the back buffer the game opens with.
            var pixels = new Color[1280 * 720];
            game.GraphicsDevice.GetBackBufferData(pixels);
            return pixels;
        }

        private static Color[] Region(Color[] pixels, int x, int y, int width, int height)
        {
            // Rows from y to y + height - 1 are read top to bottom, each row left to right, so
            // Region(pixels, 0, 0, 150, 60) gives 9000 colors.
            return Enumerable.Range(y, height).SelectMany(row => Enumerable.Range(x, width).Select(column => pixels[row * 1280 + column])).ToArray();
        }
    }
}
