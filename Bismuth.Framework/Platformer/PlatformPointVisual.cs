/*
 * A Visual subtype that adds no members; its constructor does nothing beyond the base constructor.
 */
using Bismuth.Framework.Assets;
using Bismuth.Framework.Content;
using Bismuth.Framework.Visuals;
using System.Xml.Serialization;

namespace Bismuth.Framework.Platformer
{
    public class PlatformPointVisual : Visual
    {
        public PlatformPointVisual()
        {

        }
    }
}
