/*
 * Base for XML-described assets. Load builds the runtime object, which by default is the asset
 * itself. The overload taking parameters ignores them and forwards to Load unless a subclass
 * overrides it.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;

namespace Bismuth.Framework
{
    [XmlType("Asset")]
    public abstract class XmlAsset
    {
        [XmlAttribute]
        public string Name { get; set; }

        public virtual object Load(XmlContentManager content)
        {
            return this;
        }

        public virtual object Load(XmlContentManager content, XmlContentLoadParameters parameters)
        {
            return this.Load(content);
        }
    }
}
