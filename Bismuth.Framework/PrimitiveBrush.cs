/*
 * Options for drawing primitive shapes: where a border sits relative to the shape's outline, how
 * edges are rendered, and the brush values for border thickness, border colour and fill colour.
 */
using Microsoft.Xna.Framework;

namespace Bismuth.Framework
{
    public enum BorderAlignment
    {
        Inner,
        Outer,
        Center
    }

    public enum PrimitiveBatchRenderMode
    {
        SoftEdges,
        HardEdges,
        WireFrame
    }

    /// <summary>
    /// A simple way of filling and/or stroking primitive shapes.
    /// </summary>
    public struct PrimitiveBrush
    {
        /// <summary>
        /// Whether the border lies inside the outline, outside it, or centred on it.
        /// </summary>
        public BorderAlignment BorderAlignment;

        /// <summary>
        /// The width of a border around a given shape.
        /// </summary>
        public float BorderThickness;

        /// <summary>
        /// The color of a border around a given shape.
        /// </summary>
        public Color BorderColor;

        /// <summary>
        /// The internal color of a given shape.
        /// </summary>
        public Color FillColor;
    }
}
