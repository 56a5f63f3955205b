/*
 * Base of the easing curves, which only describe EaseIn over a normalized time from 0 to 1. The
 * EasingMode turns that curve around: EaseOut mirrors it (1 - EaseIn(1 - t)), EaseInOut runs EaseIn
 * over the first half and the mirrored curve over the second.
 */
namespace Bismuth.Framework.Storyboarding.EasingFunctions
{
    public abstract class EasingFunctionBase : IEasingFunction
    {
        public EasingMode EasingMode { get; set; }

        public float Ease(float time, float start, float change, float duration)
        {
            float t = duration > 0 ? time / duration : 1;

            switch (EasingMode)
            {
                case EasingMode.EaseOut:
                    t = 1 - EaseIn(1 - t);
                    break;
                case EasingMode.EaseInOut:
                    t = t < 0.5f ? EaseIn(t * 2) * 0.5f : (1 - EaseIn(2 - t * 2)) * 0.5f + 0.5f;
                    break;
                default:
                    t = EaseIn(t);
                    break;
            }

            return start + change * t;
        }

        protected abstract float EaseIn(float normalizedTime);
    }
}
