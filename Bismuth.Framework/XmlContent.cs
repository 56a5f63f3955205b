/*
 * Root of an XML content file: a list of assets, serialized under the element name Content.
 */
using Bismuth.Framework;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bismuth.Framework
{
    [XmlType("Content")]
    public class XmlContent : List<XmlAsset>
    {
        public XmlContent() : base()
        {
        }
    }
}
