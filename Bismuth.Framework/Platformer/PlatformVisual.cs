/*
 * Sprite visual that adds nothing to SpriteVisual.
 */
using Bismuth.Framework.Sprites;

namespace Bismuth.Framework.Platformer
{
    public class PlatformVisual : SpriteVisual
    {
    }
}
