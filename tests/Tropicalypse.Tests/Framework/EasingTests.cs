/*
 * Checks the easing functions: how EasingMode reshapes BackEase, how Ease maps time and value
 * ranges, and that four curves start at start and end at start plus change.
 */
using Bismuth.Framework.Storyboarding.EasingFunctions;
using Xunit;

namespace Tropicalypse.Tests.Framework
{
    public class EasingTests
    {
        [Theory]
        [InlineData(EasingMode.EaseIn, 0.5f, -0.875f)]
        [InlineData(EasingMode.EaseOut, 0.5f, 1.875f)]
        [InlineData(EasingMode.EaseInOut, 0.25f, -0.4375f)]
        [InlineData(EasingMode.EaseInOut, 0.75f, 1.4375f)]
        public void ModesShapeTheEaseInCurve(EasingMode mode, float normalizedTime, float expected)
        {
            var back = new BackEase { EasingMode = mode };

            // With start 0, change 1 and duration 1, Ease returns the bare curve; BackEase
            // overshoots, hence values below 0 and above 1.
            Assert.Equal(expected, back.Ease(normalizedTime, 0, 1, 1), 4);
        }

        [Fact]
        public void EaseScalesTimeAndValueRange()
        {
            var linear = new LinearEase { EasingMode = EasingMode.EaseOut };

            // Time 5 of 10 is halfway, so 20 + 10 × 0.5 = 25.
            Assert.Equal(25f, linear.Ease(5, 20, 10, 10), 4);
        }

        [Theory]
        [InlineData(EasingMode.EaseIn)]
        [InlineData(EasingMode.EaseOut)]
        [InlineData(EasingMode.EaseInOut)]
        public void EveryCurveStartsAtStartAndEndsAtTheTarget(EasingMode mode)
        {
            foreach (var easing in new EasingFunctionBase[] { new LinearEase(), new BackEase(), new BounceEase(), new ElasticEase() })
            {
                easing.EasingMode = mode;
                // Start 3, change 4, duration 8: time 0 must give 3 and time 8 must give 7, to
                // three decimals, for every mode.
                Assert.Equal(3f, easing.Ease(0, 3, 4, 8), 3);
                Assert.Equal(7f, easing.Ease(8, 3, 4, 8), 3);
            }
        }
    }
}
