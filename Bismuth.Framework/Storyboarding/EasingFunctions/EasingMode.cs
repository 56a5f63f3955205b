/*
 * Easing modes: ease in, ease out, or both.
 */
namespace Bismuth.Framework.Storyboarding.EasingFunctions
{
    public enum EasingMode
    {
        EaseIn,

        EaseOut,

        EaseInOut
    }
}
