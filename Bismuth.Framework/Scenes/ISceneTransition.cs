/*
 * A transition between two scenes. Begin receives the current and next scenes, Update and Draw run
 * it each frame, and IsFinished reports when it is done.
 */
namespace Bismuth.Framework.Scenes
{
    public interface ISceneTransition
    {
        bool IsFinished { get; }

        void Begin(Scene currentScene, Scene nextScene);

        void Update(Microsoft.Xna.Framework.GameTime gameTime);

        void Draw(Microsoft.Xna.Framework.GameTime gameTime);
    }
}
