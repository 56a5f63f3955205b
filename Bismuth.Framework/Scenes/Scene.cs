/*
 * A base scene that holds the owning game, a transform that starts as identity, and a list of
 * layers. Its virtual lifecycle methods are empty, so a subclass overrides only the steps it
 * needs.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Scenes
{
    public class Scene
    {
        public BismuthGame Game { get; private set; }

        public Matrix Transform { get; set; }

        public List<ILayer> Layers { get { return _layers; } }
        List<ILayer> _layers = new List<ILayer>();

        public Scene(BismuthGame game)
        {
            Game = game;
            Transform = Matrix.Identity;
        }

        public virtual void Initialize() { }

        public virtual void LoadContent() { }

        public virtual void Update(GameTime gameTime) { }

        public virtual void Draw(GameTime gameTime) { }
    }
}
