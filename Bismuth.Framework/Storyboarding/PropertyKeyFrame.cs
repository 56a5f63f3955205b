/*
 * Key frame types that each set one property of a visual to a stored value when applied. The
 * keyframe animation applies them to its target once per update.
 */
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;

namespace Bismuth.Framework.Storyboarding
{
    public class OriginKeyFrame : IPropertyKeyFrame
    {
        /// <summary>
        /// Each type exposes a public settable property named Value. PropertyKeyFrameAsset.Load
        /// finds that property by name through reflection, so the name and the stored value's type
        /// must line up.
        /// </summary>
        public Vector2 Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            visual.Origin = Value;
        }
    }

    public class PositionKeyFrame : IPropertyKeyFrame
    {
        public Vector2 Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            visual.Position = Value;
        }
    }

    public class PositionXKeyFrame : IPropertyKeyFrame
    {
        public float Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            // Only X is replaced and the current Y is kept. X and Y frames applied in either order
            // therefore leave each other's axis alone.
            visual.Position = new Vector2(Value, visual.Position.Y);
        }
    }

    public class PositionYKeyFrame : IPropertyKeyFrame
    {
        public float Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            // Only Y is replaced and the current X is kept.
            visual.Position = new Vector2(visual.Position.X, Value);
        }
    }

    public class RotationKeyFrame : IPropertyKeyFrame
    {
        public float Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            visual.Rotation = Value;
        }
    }

    public class ScaleKeyFrame : IPropertyKeyFrame
    {
        public float Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            // Scale is a single float, so the frame sets one value for both axes.
            visual.Scale = Value;
        }
    }

    public class ColorKeyFrame : IPropertyKeyFrame
    {
        public Color Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            visual.Color = Value;
        }
    }

    public class OpacityKeyFrame : IPropertyKeyFrame
    {
        public float Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            visual.Opacity = Value;
        }
    }

    public class IsVisibleKeyFrame : IPropertyKeyFrame
    {
        public bool Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            // Unlike the numeric frames, the bool frames toggle a state outright. Nothing between
            // two such frames blends from one value to the other.
            visual.IsVisible = Value;
        }
    }

    public class FlipHKeyFrame : IPropertyKeyFrame
    {
        public bool Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            visual.FlipH = Value;
        }
    }

    public class FlipVKeyFrame : IPropertyKeyFrame
    {
        public bool Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            visual.FlipV = Value;
        }
    }

    public class ZIndexKeyFrame : IPropertyKeyFrame
    {
        public int Value { get; set; }

        public void ApplyTo(IVisual visual)
        {
            // Sets draw order as a whole number.
            visual.ZIndex = Value;
        }
    }
}
