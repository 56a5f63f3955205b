/*
 * How frame playback runs: once, in a loop, or back and forth.
 */
namespace Bismuth.Framework.Sprites
{
    public enum AnimationMode
    {
        Once,

        Loop,

        PingPong
    }
}
