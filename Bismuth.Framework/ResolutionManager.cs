/*
 * Lets the game draw in a fixed virtual resolution whatever the size of the window.
 * TransformMatrix scales virtual units evenly to fit the back buffer and centres the picture, so
 * a window of another shape shows bars at two sides.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework
{
    public class ResolutionManager
    {
        private readonly GraphicsDeviceManager _graphics;
        private int _virtualWidth = 1920;
        private int _virtualHeight = 1080;

        public ResolutionManager(GraphicsDeviceManager graphics)
        {
            _graphics = graphics;
            TransformMatrix = Matrix.Identity;
        }

        public Matrix TransformMatrix { get; private set; }

        public void SetDisplayResolution(int width, int height, bool fullScreen)
        {
            _graphics.PreferredBackBufferWidth = width;
            _graphics.PreferredBackBufferHeight = height;
            _graphics.IsFullScreen = fullScreen;
        }

        public void SetVirtualResolution(int width, int height)
        {
            _virtualWidth = width;
            _virtualHeight = height;
        }

        public void ApplyChanges()
        {
            _graphics.ApplyChanges();

            float width = _graphics.PreferredBackBufferWidth;
            float height = _graphics.PreferredBackBufferHeight;
            float scale = System.Math.Min(width / _virtualWidth, height / _virtualHeight);

            TransformMatrix = Matrix.CreateScale(scale, scale, 1)
                * Matrix.CreateTranslation((width - _virtualWidth * scale) * 0.5f, (height - _virtualHeight * scale) * 0.5f, 0);
        }

        public Viewport GetVirtualViewport()
        {
            return new Viewport(0, 0, _virtualWidth, _virtualHeight);
        }
    }
}
