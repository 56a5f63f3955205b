/*
 * One serialized animation frame: a texture cell index, an origin, and a rotation in degrees that
 * loading converts to radians.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace Bismuth.Framework.Assets
{
    [XmlType("Frame")]
    public class FrameAsset
    {
        [XmlAttribute]
        public int TextureIndex { get; set; }
        public Vector2 Origin { get; set; }
        public float Rotation { get; set; }
    }
}
