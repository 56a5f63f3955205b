/*
 * Plays a key frame track in which each whole unit of elapsed time selects one array slot. The key
 * frame in that slot is applied to the target.
 */
using Bismuth.Framework.Storyboarding.EasingFunctions;
using Bismuth.Framework.Visuals;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Storyboarding
{
    public class PropertyAnimationUsingKeyFrames : PropertyAnimationBase
    {
        public IPropertyKeyFrame[] KeyFrames
        {
            get;
            set;
        }

        protected override void UpdateOverride(float elapsedTime)
        {
            if (KeyFrames.Length > 0)
            {
                // Elapsed time is truncated to a slot index: 2.7 selects slot 2. Any time past the
                // end holds the last slot, and an empty array leaves the target untouched.
                var elapsedFrame = (int)elapsedTime;
                if (elapsedFrame >= KeyFrames.Length)
                {
                    elapsedFrame = KeyFrames.Length - 1;
                }

                KeyFrames[elapsedFrame].ApplyTo(Target);
            }
        }
    }
}
