/*
 * Keeps the game's scenes by name and runs the current one. ChangeScene with a transition begins
 * it with the current and the next scene; while it runs, the transition is updated and drawn
 * instead of any scene, and the next scene takes over once it is finished.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Scenes
{
    public class SceneManager
    {
        private readonly Dictionary<string, Scene> _scenes = new Dictionary<string, Scene>();
        private ISceneTransition _transition;
        private Scene _nextScene;

        public Scene CurrentScene { get; private set; }

        public void AddScene(string name, Scene scene)
        {
            _scenes.Add(name, scene);
            scene.Initialize();
        }

        public void ChangeScene(string name)
        {
            _transition = null;
            CurrentScene = _scenes[name];
        }

        public void ChangeScene(string name, ISceneTransition transition)
        {
            _nextScene = _scenes[name];
            _transition = transition;
            _transition.Begin(CurrentScene, _nextScene);
        }

        public void Update(GameTime gameTime)
        {
            if (_transition != null)
            {
                _transition.Update(gameTime);

                if (_transition.IsFinished)
                {
                    _transition = null;
                    CurrentScene = _nextScene;
                }
            }
            else if (CurrentScene != null)
            {
                CurrentScene.Update(gameTime);
            }
        }

        public void Draw(GameTime gameTime)
        {
            if (_transition != null)
            {
                _transition.Draw(gameTime);
            }
            else if (CurrentScene != null)
            {
                CurrentScene.Draw(gameTime);
            }
        }
    }
}
