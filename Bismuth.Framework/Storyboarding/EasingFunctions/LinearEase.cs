/*
 * Linear easing: EaseIn returns the normalized time unchanged, so progress equals elapsed time.
 */
namespace Bismuth.Framework.Storyboarding.EasingFunctions
{
    public class LinearEase : EasingFunctionBase
    {
        protected override float EaseIn(float normalizedTime)
        {
            return normalizedTime;
        }
    }
}
