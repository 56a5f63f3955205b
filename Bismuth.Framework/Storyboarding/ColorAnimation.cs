/*
 * Eases the target's Color from From to To over Duration. Each of the four channels is eased on
 * its own as a float and then packed back into a Color. Once elapsed time reaches Duration, the
 * color is set to exactly To.
 */
using Bismuth.Framework.Storyboarding.EasingFunctions;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;

namespace Bismuth.Framework.Storyboarding
{
    public class ColorAnimation : PropertyAnimationUsingEasing
    {
        public Color From { get; set; }

        public Color To { get; set; }

        protected override void UpdateOverride(float elapsedTime)
        {
            if (elapsedTime < Duration)
            {
                // Working on Vector4 channels avoids the byte rounding of Color while each channel
                // is eased.
                var from = From.ToVector4();
                var to = To.ToVector4();

                var val = new Vector4();
                val.X = EasingFunction.Ease(elapsedTime, from.X, to.X - from.X, Duration);
                val.Y = EasingFunction.Ease(elapsedTime, from.Y, to.Y - from.Y, Duration);
                val.Z = EasingFunction.Ease(elapsedTime, from.Z, to.Z - from.Z, Duration);
                val.W = EasingFunction.Ease(elapsedTime, from.W, to.W - from.W, Duration);

                Target.Color = new Color(val);
            }
            else
            {
                Target.Color = To;
            }
        }
    }
}
