/*
 * One snapshot of the keyboard, the four gamepads and the mouse. The game moves the snapshots on
 * once a frame with Update: the current one becomes the previous one, so an action can tell the
 * first frame of a press. Before the first Update both snapshots have nothing pressed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Bismuth.Framework.Input
{
    public class InputState
    {
        private static InputState _state = new InputState();
        private static InputState _previousState = new InputState();

        public InputState()
        {
        }

        public InputState(KeyboardState keyboardState, GamePadState gamePadState1, GamePadState gamePadState2, GamePadState gamePadState3, GamePadState gamePadState4, MouseState mouseState)
        {
            KeyboardState = keyboardState;
            GamePadState1 = gamePadState1;
            GamePadState2 = gamePadState2;
            GamePadState3 = gamePadState3;
            GamePadState4 = gamePadState4;
            MouseState = mouseState;
        }

        public KeyboardState KeyboardState { get; private set; }
        public GamePadState GamePadState1 { get; private set; }
        public GamePadState GamePadState2 { get; private set; }
        public GamePadState GamePadState3 { get; private set; }
        public GamePadState GamePadState4 { get; private set; }
        public MouseState MouseState { get; private set; }

        public static InputState GetState()
        {
            return _state;
        }

        public static InputState GetPreviousState()
        {
            return _previousState;
        }

        /// <summary>
        /// Reads the devices as they are now.
        /// </summary>
        public static void Update()
        {
            Update(new InputState(
                Keyboard.GetState(),
                GamePad.GetState(PlayerIndex.One),
                GamePad.GetState(PlayerIndex.Two),
                GamePad.GetState(PlayerIndex.Three),
                GamePad.GetState(PlayerIndex.Four),
                Mouse.GetState()));
        }

        public static void Update(InputState state)
        {
            _previousState = _state;
            _state = state;
        }
    }
}
