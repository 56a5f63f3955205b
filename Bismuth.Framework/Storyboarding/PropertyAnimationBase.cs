/*
 * Base of the property animations. Update takes the storyboard's frame time and hands
 * UpdateOverride the time since BeginFrame. Before BeginFrame, while disabled or without a target
 * nothing happens; past EndFrame the time stays at EndFrame, so the animation holds its end value.
 * Once the time passes Duration, FillBehavior decides: HoldEnd stays at Duration, Repeat starts
 * over, ReverseAndRepeat runs back and forth.
 */
using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Storyboarding
{
    public abstract class PropertyAnimationBase : IPropertyAnimation
    {
        public PropertyAnimationBase()
        {
            IsEnabled = true;
        }

        public string TargetName { get; set; }

        public int BeginFrame { get; set; }

        public int EndFrame { get; set; }

        public int Duration { get; set; }

        public bool IsEnabled { get; set; }

        public FillBehavior FillBehavior { get; set; }

        public IVisual Target { get; set; }

        public void Update(float frameTime)
        {
            if (!IsEnabled || Target == null || frameTime < BeginFrame)
                return;

            float elapsedTime = System.Math.Min(frameTime, EndFrame) - BeginFrame;

            if (Duration > 0 && elapsedTime > Duration)
            {
                switch (FillBehavior)
                {
                    case FillBehavior.HoldEnd:
                        elapsedTime = Duration;
                        break;
                    case FillBehavior.Repeat:
                        elapsedTime %= Duration;
                        break;
                    case FillBehavior.ReverseAndRepeat:
                        elapsedTime %= 2 * Duration;
                        if (elapsedTime > Duration)
                            elapsedTime = 2 * Duration - elapsedTime;
                        break;
                }
            }

            UpdateOverride(elapsedTime);
        }

        protected abstract void UpdateOverride(float elapsedTime);
    }
}
