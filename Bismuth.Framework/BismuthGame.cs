/*
 * The base of a game on this framework: a MonoGame Game with the framework's content manager
 * (root Content), a resolution manager, the scenes, and a SpriteBatch and a PrimitiveBatch made
 * in LoadContent. Each Update first moves the input snapshots on, then updates the scenes; Draw
 * draws them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Bismuth.Framework.Content;
using Bismuth.Framework.Input;
using Bismuth.Framework.Scenes;

namespace Bismuth.Framework
{
    public class BismuthGame : Game
    {
        public BismuthGame()
        {
            Graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            ContentManager = new BismuthContentManager(Content);
            ResolutionManager = new ResolutionManager(Graphics);
            SceneManager = new SceneManager();
        }

        public GraphicsDeviceManager Graphics { get; private set; }

        public BismuthContentManager ContentManager { get; private set; }

        public ResolutionManager ResolutionManager { get; private set; }

        public SceneManager SceneManager { get; private set; }

        public SpriteBatch SpriteBatch { get; private set; }

        public PrimitiveBatch PrimitiveBatch { get; private set; }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            PrimitiveBatch = new PrimitiveBatch(GraphicsDevice);
            base.LoadContent();
        }

        protected override void Update(GameTime gameTime)
        {
            InputState.Update();
            SceneManager.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            SceneManager.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
