/*
 * Feeds hand-built keyboard, gamepad and mouse states into the static InputState and checks what
 * ActionInput reports. The InputState constructor takes a keyboard, four gamepads and a mouse, in
 * that order, and Pressing builds one with only the given keys down. Each test plays a sequence of
 * frames, because IsPressedOnce compares the latest state with the frame before it.
 */
using Bismuth.Framework.Input;
using Microsoft.Xna.Framework.Input;
using Xunit;

// InputState and the game are process-wide: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tropicalypse.Tests.Framework
{
    public class InputTests
    {
        internal static InputState Pressing(params Keys[] keys)
        {
            return new InputState(new KeyboardState(keys), default(GamePadState), default(GamePadState), default(GamePadState), default(GamePadState), default(MouseState));
        }

        [Fact]
        public void PressedOnceOnlyOnTheFirstFrameOfAPress()
        {
            var jump = new ActionInput(Keys.Space, Keys.W);

            // An empty frame first, so the previous state has nothing down and the next frame
            // counts as a fresh press.
            InputState.Update(Pressing());
            InputState.Update(Pressing(Keys.Space));
            Assert.True(jump.IsPressedOnce);

            // The same key down two frames running is held, not a new press.
            InputState.Update(Pressing(Keys.Space));
            Assert.True(jump.IsPressed);
            Assert.False(jump.IsPressedOnce);

            // The edge is over the whole action: another bound key going down while one is held is
            // not a new press.
            InputState.Update(Pressing(Keys.Space, Keys.W));
            Assert.False(jump.IsPressedOnce);

            InputState.Update(Pressing());
            Assert.False(jump.IsPressed);
        }

        [Fact]
        public void GamePadAndMouseBindingsCount()
        {
            // Binds only gamepad 2's A button and the right mouse button, no keys.
            var fire = new ActionInput { GamePad2 = new[] { Buttons.A }, Mouse = new[] { MouseButtons.Right } };

            // The third constructor argument is the second gamepad, matching the GamePad2 binding.
            InputState.Update(new InputState(default(KeyboardState), default(GamePadState), new GamePadState(default(GamePadThumbSticks), default(GamePadTriggers), new GamePadButtons(Buttons.A), default(GamePadDPad)), default(GamePadState), default(GamePadState), default(MouseState)));
            Assert.True(fire.IsPressed);

            // MouseState takes x, y and the scroll wheel, then the left, middle, right and two
            // extra buttons, so here only the right button is down.
            InputState.Update(new InputState(default(KeyboardState), default(GamePadState), default(GamePadState), default(GamePadState), default(GamePadState), new MouseState(0, 0, 0, ButtonState.Released, ButtonState.Released, ButtonState.Pressed, ButtonState.Released, ButtonState.Released)));
            Assert.True(fire.IsPressed);

            // Only the unbound left button is down and the gamepad press is gone, so the action is
            // not pressed.
            InputState.Update(new InputState(default(KeyboardState), default(GamePadState), default(GamePadState), default(GamePadState), default(GamePadState), new MouseState(0, 0, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released)));
            Assert.False(fire.IsPressed);
        }
    }
}
