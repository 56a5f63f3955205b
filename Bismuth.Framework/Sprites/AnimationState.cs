/*
 * Playback state of an animation: stopped, playing or finished.
 */
namespace Bismuth.Framework.Sprites
{
    public enum AnimationState
    {
        Stopped,
        Playing,
        Finished
    }
}
