/*
 * What an animation does after its end: hold the final value, repeat, or reverse and repeat.
 */
namespace Bismuth.Framework.Storyboarding
{
    public enum FillBehavior
    {
        HoldEnd,

        Repeat,

        ReverseAndRepeat
    }
}
