/*
 * Binds one action to any mix of keyboard keys, buttons on each of four gamepads, and mouse
 * buttons. The action counts as pressed when any bound input is down in a given InputState
 * snapshot. IsPressedOnce compares the current snapshot with the previous one to find the first
 * frame of a press. Null arrays are skipped, and the computed properties are kept out of XML
 * serialization.
 */
using Microsoft.Xna.Framework.Input;
using System.Linq;
using System.Xml.Serialization;
using Bismuth.Framework.Extensions;

namespace Bismuth.Framework.Input
{
    public class ActionInput
    {
        public ActionInput()
        {

        }

        /// <summary>
        /// Binds keys only, leaving the gamepad and mouse arrays null.
        /// </summary>
        public ActionInput(params Microsoft.Xna.Framework.Input.Keys[] keyboard)
        {
            Keyboard = keyboard;
        }

        public Keys[] Keyboard
        {
            get;
            set;
        }

        public Buttons[] GamePad1
        {
            get;
            set;
        }

        public Buttons[] GamePad2
        {
            get;
            set;
        }

        public Buttons[] GamePad3
        {
            get;
            set;
        }

        public Buttons[] GamePad4
        {
            get;
            set;
        }

        public MouseButtons[] Mouse
        {
            get;
            set;
        }
        
        [XmlIgnore]
        public bool IsPressed
        {
            get
            {
                return IsAnyPressed(InputState.GetState());
            }
        }

        [XmlIgnore]
        public bool IsPressedOnce
        {
            get
            {
                // The edge is taken over the whole action, not per input. If key A was held last
                // frame and key B goes down now, the result is still false.
                return IsAnyPressed(InputState.GetState()) && !IsAnyPressed(InputState.GetPreviousState());
            }
        }

        /// <summary>
        /// Checks the sources in a fixed order and stops at the first bound input that is down.
        /// </summary>
        private bool IsAnyPressed(InputState inputState)
        {
            if (Keyboard != null && Keyboard.Any(k => inputState.KeyboardState.IsKeyDown(k)))
            {
                return true;
            }

            if (GamePad1 != null && GamePad1.Any(b => inputState.GamePadState1.IsButtonDown(b)))
            {
                return true;
            }

            if (GamePad2 != null && GamePad2.Any(b => inputState.GamePadState2.IsButtonDown(b)))
            {
                return true;
            }

            if (GamePad3 != null && GamePad3.Any(b => inputState.GamePadState3.IsButtonDown(b)))
            {
                return true;
            }

            if (GamePad4 != null && GamePad4.Any(b => inputState.GamePadState4.IsButtonDown(b)))
            {
                return true;
            }

            if (Mouse != null && Mouse.Any(m => inputState.MouseState.IsButtonDown(m)))
            {
                return true;
            }

            return false;
        }
    }
}
