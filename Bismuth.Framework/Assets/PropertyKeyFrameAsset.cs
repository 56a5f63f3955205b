/*
 * Creates one key frame object from data. Load resolves a type by name, creates an instance, and
 * sets its Value property to the stored value through reflection.
 */
using Bismuth.Framework.Content;
using Bismuth.Framework.Storyboarding;
using Microsoft.Xna.Framework.Content;
using System;
using System.Xml.Serialization;

namespace Bismuth.Framework.Assets
{
    public class PropertyKeyFrameAsset : IAsset
    {
        [ContentSerializer(Optional = true)]
        public string Name
        {
            get;
            set;
        }

        public string KeyFrameType
        {
            get;
            set;
        }

        public int FrameTime
        {
            get;
            set;
        }

        public object Value
        {
            get;
            set;
        }

        public object Load(IContentManager contentManager)
        {
            // Type.GetType returns null for a name it cannot resolve, and Activator.CreateInstance
            // then throws. A plain name resolves only for types in the calling assembly or
            // mscorlib.
            var type = Type.GetType(KeyFrameType);
            var keyFrame = (IPropertyKeyFrame)Activator.CreateInstance(type);
            // SetValue throws if Value's runtime type cannot be assigned to the property, for
            // example an int stored for a float property.
            type.GetProperty("Value").SetValue(keyFrame, Value, null);
            return keyFrame;
        }
    }
}
