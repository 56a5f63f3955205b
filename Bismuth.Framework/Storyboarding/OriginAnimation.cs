/*
 * Animates a visual's Origin from From to To, easing the X and Y axes separately with the easing
 * function from the base class.
 */
using Microsoft.Xna.Framework;

using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Storyboarding
{
    public class OriginAnimation : PropertyAnimationUsingEasing
    {
        public Vector2 From { get; set; }

        public Vector2 To { get; set; }

        protected override void UpdateOverride(float elapsedTime)
        {
            if (elapsedTime < Duration)
            {
                // Ease takes time, start, change and duration. For example, going from (0,0) to
                // (10,20) eases X over a change of 10 and Y over a change of 20.
                float x = EasingFunction.Ease(elapsedTime, From.X, To.X - From.X, Duration);
                float y = EasingFunction.Ease(elapsedTime, From.Y, To.Y - From.Y, Duration);
                Target.Origin = new Vector2(x, y);
            }
            else
            {
                // At or past Duration the origin is set to To exactly, so the last eased value
                // never leaves it short of the end.
                Target.Origin = To;
            }
        }
    }
}
