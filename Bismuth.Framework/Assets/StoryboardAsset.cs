/*
 * A serializable storyboard description. Load copies the frame count, rate, mode and direction
 * into a new Storyboard, loads every property animation asset in list order, and resolves the
 * referenced visual. Initialize runs last, once the animations and the visual are in place.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using Bismuth.Framework.Content;
using Bismuth.Framework.Storyboarding;

using Bismuth.Framework.Sprites;
using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Assets
{
    public class StoryboardAsset : IAsset
    {
        [ContentSerializer(Optional = true)]
        public string Name { get; set; }

        public int FrameCount { get; set; }

        public float FPS { get; set; }

        public AnimationMode Mode { get; set; }

        public AnimationDirection Direction { get; set; }

        public List<PropertyAnimationAsset> Animations { get { return _animations; } }
        List<PropertyAnimationAsset> _animations = new List<PropertyAnimationAsset>();

        public AssetReference Visual { get; set; }

        public object Load(IContentManager contentManager)
        {
            var storyboard = new Storyboard();
            storyboard.FrameCount = FrameCount;
            storyboard.FPS = FPS;
            storyboard.Mode = Mode;
            storyboard.Direction = Direction;

            foreach (var animation in Animations)
            {
                // Each asset must load as an IPropertyAnimation. Any other result throws
                // InvalidCastException at this cast.
                storyboard.Animations.Add((IPropertyAnimation)animation.Load(contentManager));
            }

            // Visual must not be null here. A reference with no file name gives a null visual
            // instead of a failed load.
            storyboard.Visual = Visual.Load<IVisual>(contentManager);
            storyboard.Initialize();
            
            return storyboard;
        }
    }
}
