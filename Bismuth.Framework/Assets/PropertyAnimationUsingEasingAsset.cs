/*
 * Builds an eased property animation by reflection from the type named in AnimationType, which
 * must derive from PropertyAnimationUsingEasing and have a public parameterless constructor.
 */
using System;
using Bismuth.Framework.Content;
using Bismuth.Framework.Storyboarding;
using Bismuth.Framework.Storyboarding.EasingFunctions;

namespace Bismuth.Framework.Assets
{
    public class PropertyAnimationUsingEasingAsset : PropertyAnimationAsset
    {
        public string AnimationType { get; set; }

        public IEasingFunction EasingFunction { get; set; }

        public object From { get; set; }
        public object To { get; set; }

        public override object Load(IContentManager contentManager)
        {
            Type type = Type.GetType(this.AnimationType);

            PropertyAnimationUsingEasing propertyAnimation = (PropertyAnimationUsingEasing)Activator.CreateInstance(type);
            base.Load(contentManager, propertyAnimation);
            
            propertyAnimation.EasingFunction = this.EasingFunction;
            // From and To are set through reflection because their types depend on the concrete
            // animation; a value of the wrong type makes SetValue throw.
            type.GetProperty("From").SetValue(propertyAnimation, this.From, null);
            type.GetProperty("To").SetValue(propertyAnimation, this.To, null);

            return propertyAnimation;
        }
    }
}
