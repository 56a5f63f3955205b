/*
 * An easing curve: the value at a time between start and start + change over a duration.
 */
namespace Bismuth.Framework.Storyboarding.EasingFunctions
{
    public interface IEasingFunction
    {
        float Ease(float time, float start, float change, float duration);
    }
}
