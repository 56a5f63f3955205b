/*
 * Extension helpers over an XNA mouse snapshot: test a button by enum value, and read the cursor
 * position either raw or mapped through a matrix.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Bismuth.Framework.Input;

namespace Bismuth.Framework.Extensions
{
    public static class MouseExtensions
    {
        public static bool IsButtonDown(this MouseState mouseState, MouseButtons mouseButton)
        {
            switch (mouseButton)
            {
                case MouseButtons.Left:
                    return mouseState.LeftButton == ButtonState.Pressed;
                case MouseButtons.Middle:
                    return mouseState.MiddleButton == ButtonState.Pressed;
                case MouseButtons.Right:
                    return mouseState.RightButton == ButtonState.Pressed;
                case MouseButtons.XButton1:
                    return mouseState.XButton1 == ButtonState.Pressed;
                case MouseButtons.XButton2:
                    return mouseState.XButton2 == ButtonState.Pressed;
            }

            // Any MouseButtons value not matched above counts as not pressed.
            return false;
        }

        public static Vector2 GetPosition(this MouseState mouseState)
        {
            return new Vector2(mouseState.X, mouseState.Y);
        }

        /// <summary>
        /// Transforms the cursor point by the matrix, e.g. a translation of (-100, 0) maps a cursor
        /// at (150, 40) to (50, 40).
        /// </summary>
        public static Vector2 GetPosition(this MouseState mouseState, Matrix transform)
        {
            return Vector2.Transform(new Vector2(mouseState.X, mouseState.Y), transform);
        }
    }
}
