/*
 * Contract for a storyboard animation that drives one property of a target visual, which is named
 * by TargetName, over a range of frames, advanced by Update with the frame time. Keyframes apply
 * their values directly to a visual.
 */
using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Storyboarding
{
    public interface IPropertyAnimation
    {
        string TargetName { get; set; }

        int BeginFrame { get; set; }

        int EndFrame { get; set; }

        int Duration { get; set; }

        bool IsEnabled { get; set; }

        FillBehavior FillBehavior { get; set; }

        IVisual Target { get; set; }

        void Update(float frameTime);
    }

    public interface IPropertyKeyFrame
    {
        void ApplyTo(IVisual visual);
    }
}
