/*
 * Eases the target's Scale from From to To over Duration. Once elapsed time reaches Duration,
 * Scale is set to exactly To.
 */
namespace Bismuth.Framework.Storyboarding
{
    public class ScaleAnimation : PropertyAnimationUsingEasing
    {
        public float From { get; set; }

        public float To { get; set; }

        protected override void UpdateOverride(float elapsedTime)
        {
            if (elapsedTime < Duration)
            {
                // The easing function receives the start value and the change To - From.
                Target.Scale = EasingFunction.Ease(elapsedTime, From, To - From, Duration);
            }
            else
            {
                Target.Scale = To;
            }
        }
    }
}
