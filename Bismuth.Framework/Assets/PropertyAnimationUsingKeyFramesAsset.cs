/*
 * Builds a PropertyAnimationUsingKeyFrames from key frame assets. It turns sparse frame times into
 * a dense array with one slot per frame, up to the largest frame time.
 */
using Bismuth.Framework.Content;
using Bismuth.Framework.Storyboarding;
using System.Linq;

namespace Bismuth.Framework.Assets
{
    public class PropertyAnimationUsingKeyFramesAsset : PropertyAnimationAsset
    {
        public PropertyKeyFrameAsset[] KeyFrames
        {
            get;
            set;
        }

        public override object Load(IContentManager contentManager)
        {
            var animation = new PropertyAnimationUsingKeyFrames();

            this.Load(contentManager, animation);
             
            var length = 0;
            for (int i = 0; i < KeyFrames.Length; i++)
            {
                if (length < KeyFrames[i].FrameTime)
                {
                    length = KeyFrames[i].FrameTime;
                }
            }

            // Frames at times 0 and 3 give length 3 and an array of 4 slots.
            animation.KeyFrames = new IPropertyKeyFrame[length + 1];

            // OrderBy is stable, so when two key frames share a frame time the one listed later
            // wins.
            var orderedKeyFrames = from k in KeyFrames
                                   orderby k.FrameTime ascending
                                   select k;

            foreach (var keyFrame in orderedKeyFrames)
            {
                var frame = (IPropertyKeyFrame)keyFrame.Load(contentManager);
                // Each frame fills from its own time to the end, and later frames overwrite the
                // tail. With frames at 0 and 3, slots 0 to 2 hold the first frame and slot 3 holds
                // the second.
                for (int i = keyFrame.FrameTime; i < animation.KeyFrames.Length; i++)
                {
                    animation.KeyFrames[i] = frame;
                }
            }

            return animation;
        }
    }
}
