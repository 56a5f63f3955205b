/*
 * Plays a set of property animations on the parts of one visual. Initialize finds each
 * animation's target by its TargetName in Visual and rewinds. While playing, Update moves the
 * frame time by FPS; Once stops at the last frame and finishes, Loop wraps around, PingPong turns
 * at either end. Each animation is then updated with the frame time.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

using Bismuth.Framework.Sprites;
using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Storyboarding
{
    public class Storyboard
    {
        private readonly List<IPropertyAnimation> _animations = new List<IPropertyAnimation>();

        public int FrameCount { get; set; }

        public float FPS { get; set; }

        public AnimationMode Mode { get; set; }

        public AnimationDirection Direction { get; set; }

        public AnimationState State { get; private set; }

        public float FrameTime { get; private set; }

        public List<IPropertyAnimation> Animations
        {
            get { return _animations; }
        }

        public IVisual Visual { get; set; }

        public void Initialize()
        {
            foreach (var animation in _animations)
            {
                animation.Target = Visual == null ? null : VisualTreeHelper.FindVisual(Visual, animation.TargetName);
            }

            Reset();
        }

        public void Play()
        {
            State = AnimationState.Playing;
        }

        public void Stop()
        {
            State = AnimationState.Stopped;
        }

        /// <summary>
        /// Rewinds to the first frame of the playing direction and stops.
        /// </summary>
        public void Reset()
        {
            FrameTime = Direction == AnimationDirection.Reverse ? FrameCount : 0;
            State = AnimationState.Stopped;
        }

        public void Update(GameTime gameTime)
        {
            if (State != AnimationState.Playing)
                return;

            float frames = (float)gameTime.ElapsedGameTime.TotalMilliseconds * FPS * 0.001f;
            float time = FrameTime + (Direction == AnimationDirection.Reverse ? -frames : frames);

            switch (Mode)
            {
                case AnimationMode.Once:
                    if (Direction == AnimationDirection.Reverse ? time <= 0 : time >= FrameCount)
                    {
                        time = MathHelper.Clamp(time, 0, FrameCount);
                        State = AnimationState.Finished;
                    }
                    break;
                case AnimationMode.Loop:
                    time %= FrameCount;
                    if (time < 0)
                        time += FrameCount;
                    break;
                case AnimationMode.PingPong:
                    if (time > FrameCount)
                    {
                        time = 2 * FrameCount - time;
                        Direction = AnimationDirection.Reverse;
                    }
                    else if (time < 0)
                    {
                        time = -time;
                        Direction = AnimationDirection.Forward;
                    }
                    break;
            }

            FrameTime = time;

            foreach (var animation in _animations)
            {
                animation.Update(FrameTime);
            }
        }
    }
}
