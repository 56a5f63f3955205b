/*
 * Checks the game from its start. It begins on the title screen in a 1280x720 window with its
 * song. A Space press switches the music at once and the scene after the fade, and each battle
 * gets a fresh player. A sound cue stops by itself, and Escape quits from the title but returns
 * from the battle to the title. Music reads a scene's private _music field through GameRunner.
 */
using System;
using System.Diagnostics;
using Bismuth.Framework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Tropicalypse.Tests.Game.GameRunner;

namespace Tropicalypse.Tests.Game
{
    public class StartTests
    {
        [Fact]
        public void StartsOnTheTitleScreenInTheConfiguredWindowWithTheTitleSong()
        {
            Run(game =>
            {
                Assert.Equal(1280, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(720, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.False(game.Graphics.IsFullScreen);
                Assert.Same(game.MenuSceen, game.SceneManager.CurrentScene);
                Assert.True(Music(game.MenuSceen).IsPlaying);

                // 1920x1080 virtual units fill the 1280x720 window.
                var corner = Vector2.Transform(new Vector2(1920, 1080), game.ResolutionManager.TransformMatrix);
                // The scale 1280/1920 equals 720/1080, so the virtual corner lands on the window's
                // corner with no bars.
                Assert.Equal(1280f, corner.X, 2);
                Assert.Equal(720f, corner.Y, 2);
            });
        }

        [Fact]
        public void JumpStartsAFreshBattleWithTheGameSong()
        {
            Run(game =>
            {
                // An empty frame first makes the Space press a new one.
                Step(game);
                Step(game, Keys.Space);
                // The songs switch on the frame of the press, before the scene does.
                Assert.False(Music(game.MenuSceen).IsPlaying);
                Assert.True(Music(game.BattleScene).IsPlaying);
                Assert.Same(game.MenuSceen, game.SceneManager.CurrentScene);

                // No scene moves while the fade runs; the battle takes over once it is finished.
                Steps(game, 100);
                Assert.Same(game.MenuSceen, game.SceneManager.CurrentScene);
                // The battle's girl still waits at her spawn point while the fade runs.
                Assert.Equal(new Vector2(2200, 700), game.BattleScene.Player.Position);
                Steps(game, 5);
                Assert.Same(game.BattleScene, game.SceneManager.CurrentScene);
                // Within five more frames the battle is running and she has begun to fall.
                Assert.True(game.BattleScene.Player.Position.Y > 700);

                var first = game.BattleScene.Player;
                Steps(game, 30, Keys.Right);
                first.Health = 10;
                // The changed health and score must not carry over into the next battle.
                first.Score = 5;

                ChangeSceneWith(game, Keys.Escape);
                ChangeSceneWith(game, Keys.Space);

                var second = game.BattleScene.Player;
                Assert.NotSame(first, second);
                Assert.Equal(100f, second.Health);
                Assert.Equal(0, second.Score);
                Assert.Equal(2200f, second.Position.X);
                // She is back at the spawn point, lower only by the few frames of falling since
                // the battle took over.
                Assert.InRange(second.Position.Y, 700f, 720f);
                // The old player is gone from the world's actors.
                Assert.DoesNotContain(first, game.BattleScene.World.Actors);
            });
        }

        [Fact]
        public void APlayedSoundStopsOnceItsWaveHasRun()
        {
            Run(game =>
            {
                var shoot = game.SoundManager.GetCue("Shoot");
                shoot.Play();
                var watch = Stopwatch.StartNew();
                // Frames are run while waiting for the cue to stop, and the three seconds bound
                // the loop if it never does.
                while (!shoot.IsStopped && watch.Elapsed < TimeSpan.FromSeconds(3))
                    game.RunOneFrame();

                Assert.True(shoot.IsStopped);
            });
        }

        [Fact]
        public void ExitOnTheTitleScreenQuits()
        {
            Run(game =>
            {
                bool exiting = false;
                game.Exiting += (sender, e) => exiting = true;

                Step(game);
                Step(game, Keys.Escape);
                // The Exiting flag is read after a full game frame.
                game.RunOneFrame();

                Assert.True(exiting);
                Assert.False(Music(game.MenuSceen).IsPlaying);
            });
        }

        [Fact]
        public void ExitInTheBattleFadesBackToTheTitleAndItsSong()
        {
            Run(game =>
            {
                ChangeSceneWith(game, Keys.Space);
                Assert.Same(game.BattleScene, game.SceneManager.CurrentScene);

                Step(game);
                Step(game, Keys.Escape);
                // The songs switch on the Escape press, while the fade still shows the battle.
                Assert.False(Music(game.BattleScene).IsPlaying);
                Assert.True(Music(game.MenuSceen).IsPlaying);
                Steps(game, 105);

                Assert.Same(game.MenuSceen, game.SceneManager.CurrentScene);
            });
        }
    }
}
