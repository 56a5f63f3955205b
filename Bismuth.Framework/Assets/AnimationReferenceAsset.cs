/*
 * Resolves an AnimationReference XML element into an Animation by loading the named asset from the
 * named file through the content manager.
 */
using System.Xml.Serialization;
using Bismuth.Framework.Graphics;

namespace Bismuth.Framework.Assets
{
    [XmlType("AnimationReference")]
    public class AnimationReferenceAsset : ReferenceAsset
    {
        public override object Load(XmlContentManager content)
        {
            return content.Load<Animation>(FileName, AssetName, true);
        }
    }
}
