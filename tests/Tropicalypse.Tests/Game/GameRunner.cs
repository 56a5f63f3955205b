using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Bismuth.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace Tropicalypse.Tests.Game
{
    /// <summary>
    /// Starts the real game (window, content, sound) on the one thread that all games of the tests
    /// run on, runs the test there and closes the game. Frames are stepped as MonoGame and
    /// BismuthGame step them, with the keys a test holds down in place of the devices.
    /// </summary>
    public static class GameRunner
    {
        public static readonly TimeSpan Frame = TimeSpan.FromMilliseconds(16);

        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        private static readonly List<MainGame> Closed = new List<MainGame>();

        static GameRunner()
        {
            var thread = new Thread(() =>
            {
                foreach (var action in Work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Run(Action<MainGame> test)
        {
            ExceptionDispatchInfo failure = null;
            using (var done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try
                    {
                        using (var game = new MainGame())
                        {
                            // A finalized sound of a closed game frees an OpenAL source that a
                            // later game may play on: closed games are kept from finalization.
                            Closed.Add(game);
                            game.RunOneFrame();
                            test(game);
                        }
                    }
                    catch (Exception e)
                    {
                        failure = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                done.Wait();
            }
            failure?.Throw();
        }

        /// <summary>
        /// One frame of the game with these keys held.
        /// </summary>
        public static void Step(MainGame game, params Keys[] keys)
        {
            FrameworkDispatcher.Update();
            InputState.Update(Framework.InputTests.Pressing(keys));
            game.SceneManager.Update(new GameTime(TimeSpan.Zero, Frame));
        }

        public static void Steps(MainGame game, int frames, params Keys[] keys)
        {
            for (int i = 0; i < frames; i++)
                Step(game, keys);
        }

        /// <summary>
        /// Presses and releases a key, then waits for the fade between scenes to end.
        /// </summary>
        public static void ChangeSceneWith(MainGame game, Keys key)
        {
            Step(game);
            Step(game, key);
            Steps(game, 105);
        }

        public static Cue Music(object scene)
        {
            return (Cue)scene.GetType().GetField("_music", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene);
        }
    }
}
