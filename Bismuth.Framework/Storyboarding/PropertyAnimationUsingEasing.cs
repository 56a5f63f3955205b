/*
 * Base of the animations that ease a property from a From value to a To value.
 */
using Bismuth.Framework.Storyboarding.EasingFunctions;

namespace Bismuth.Framework.Storyboarding
{
    public abstract class PropertyAnimationUsingEasing : PropertyAnimationBase
    {
        public IEasingFunction EasingFunction { get; set; }
    }
}
