/*
 * Resolves a ParticleEffectReference XML element into an IParticleEffect by loading the named
 * asset from the named file through the content manager.
 */
using System.Xml.Serialization;
using Bismuth.Framework;
using Bismuth.Framework.Particles;

namespace Bismuth.Framework.Assets
{
    [XmlType("ParticleEffectReference")]
    public class ParticleEffectReferenceAsset : ReferenceAsset
    {
        public override object Load(XmlContentManager content)
        {
            return content.Load<IParticleEffect>(FileName, AssetName, true);
        }
    }
}
