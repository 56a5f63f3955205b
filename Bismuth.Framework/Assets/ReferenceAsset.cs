/*
 * Abstract base for XML elements that point at an asset in another file; subclasses override Load
 * to fetch it by FileName and AssetName.
 */
using System.Xml.Serialization;

namespace Bismuth.Framework.Assets
{
    [XmlType("Reference")]
    public abstract class ReferenceAsset : XmlAsset
    {
        [XmlAttribute]
        public string FileName { get; set; }

        [XmlAttribute]
        public string AssetName { get; set; }
    }
}
