/*
 * Holds the loadable settings shared by property animations; subclasses implement Load to create
 * the animation, then call the protected Load to copy target, frame range, duration, enabled flag
 * and fill behavior onto it.
 */
using Bismuth.Framework.Content;
using Bismuth.Framework.Storyboarding;
using Microsoft.Xna.Framework.Content;

namespace Bismuth.Framework.Assets
{
    public abstract class PropertyAnimationAsset : IAsset
    {
        /// <summary>
        /// Optional, so content without a name still loads; Name is never copied onto the
        /// animation.
        /// </summary>
        [ContentSerializer(Optional = true)]
        public string Name { get; set; }
        public string TargetName { get; set; }
        public int BeginFrame { get; set; }
        public int EndFrame { get; set; }
        public int Duration { get; set; }
        public bool IsEnabled { get; set; }
        public FillBehavior FillBehavior { get; set; }

        public abstract object Load(IContentManager contentManager);

        protected virtual void Load(IContentManager contentManager, IPropertyAnimation propertyAnimation)
        {
            propertyAnimation.TargetName = this.TargetName;
            propertyAnimation.BeginFrame = this.BeginFrame;
            propertyAnimation.EndFrame = this.EndFrame;
            propertyAnimation.Duration = this.Duration;
            propertyAnimation.IsEnabled = this.IsEnabled;
            propertyAnimation.FillBehavior = this.FillBehavior;
        }
    }
}
