/*
 * Playback direction for frame animations: forward or reverse.
 */
namespace Bismuth.Framework.Sprites
{
    public enum AnimationDirection
    {
        Forward,

        Reverse
    }
}
