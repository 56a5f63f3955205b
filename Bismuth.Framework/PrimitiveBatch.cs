/*
 * Draws lines and circles with a PrimitiveBrush, straight to the graphics device. Coordinates go
 * through TransformMatrix and then map one unit to one pixel of the viewport, as in a SpriteBatch.
 * RenderMode picks the rasterizer: soft (multisampled) or hard edges, or wire frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework
{
    public class PrimitiveBatch
    {
        /// <summary>
        /// Each circle is built from this many straight segments, so the fill takes 3 vertices per
        /// segment and the border ring takes 6.
        /// </summary>
        private const int CircleSegments = 32;

        private readonly GraphicsDevice _graphicsDevice;
        private readonly BasicEffect _effect;
        /// <summary>
        /// Holds one rasterizer state per render mode, indexed by the mode's integer value, so
        /// every mode value must fall inside these three slots.
        /// </summary>
        private readonly RasterizerState[] _rasterizerStates = new RasterizerState[3];

        public PrimitiveBatch(GraphicsDevice graphicsDevice)
        {
            _graphicsDevice = graphicsDevice;
            _effect = new BasicEffect(graphicsDevice) { VertexColorEnabled = true };
            TransformMatrix = Matrix.Identity;

            // The states are built once here rather than on every draw. Culling is off, so
            // triangles show whatever their winding, even when TransformMatrix flips an axis.
            foreach (PrimitiveBatchRenderMode mode in Enum.GetValues(typeof(PrimitiveBatchRenderMode)))
            {
                _rasterizerStates[(int)mode] = new RasterizerState
                {
                    CullMode = CullMode.None,
                    FillMode = mode == PrimitiveBatchRenderMode.WireFrame ? FillMode.WireFrame : FillMode.Solid,
                    MultiSampleAntiAlias = mode == PrimitiveBatchRenderMode.SoftEdges
                };
            }
        }

        public Matrix TransformMatrix { get; set; }

        public PrimitiveBatchRenderMode RenderMode { get; set; }

        public void Apply()
        {
            var viewport = _graphicsDevice.Viewport;
            _effect.World = TransformMatrix;
            _effect.View = Matrix.Identity;
            // Top is the viewport height and bottom is 0, so y grows downward and (0,0) is the
            // top-left pixel; TransformMatrix, as World, is applied before this mapping.
            _effect.Projection = Matrix.CreateOrthographicOffCenter(0, viewport.Width, viewport.Height, 0, 0, 1);

            _graphicsDevice.BlendState = BlendState.AlphaBlend;
            _graphicsDevice.DepthStencilState = DepthStencilState.None;
            // RenderMode is read here on every draw, so changing it takes effect with the next
            // line or circle.
            _graphicsDevice.RasterizerState = _rasterizerStates[(int)RenderMode];

            _effect.CurrentTechnique.Passes[0].Apply();
        }

        public void DrawLine(Vector2 start, Vector2 end, PrimitiveBrush brush)
        {
            var direction = end - start;
            // A zero-length line has no direction to normalize, and a transparent border would
            // draw nothing.
            if (direction == Vector2.Zero || brush.BorderColor.A == 0)
                return;

            direction.Normalize();
            // Half the thickness is applied to each side of the line. For example, start (0,0),
            // end (10,0) and thickness 4 give direction (1,0) and side (0,2), so the corners are
            // (0,-2), (0,2), (10,-2) and (10,2).
            var side = new Vector2(-direction.Y, direction.X) * brush.BorderThickness * 0.5f;

            var vertices = new VertexPositionColor[6];
            SetQuad(vertices, 0, start - side, start + side, end - side, end + side, brush.BorderColor);
            Draw(vertices);
        }

        /// <summary>
        /// Fills the disc with FillColor, then strokes a ring of BorderThickness inside, outside or
        /// across the outline as BorderAlignment says.
        /// </summary>
        public void DrawCircle(Vector2 center, float radius, PrimitiveBrush brush)
        {
            if (brush.FillColor.A > 0)
            {
                // The fan is written as a triangle list: segment i uses the center, point i and
                // point i+1, and point 32 lands on point 0, which closes the circle.
                var fill = new VertexPositionColor[CircleSegments * 3];
                for (int i = 0; i < CircleSegments; i++)
                {
                    fill[i * 3] = new VertexPositionColor(new Vector3(center, 0), brush.FillColor);
                    fill[i * 3 + 1] = new VertexPositionColor(new Vector3(center + CirclePoint(i, radius), 0), brush.FillColor);
                    fill[i * 3 + 2] = new VertexPositionColor(new Vector3(center + CirclePoint(i + 1, radius), 0), brush.FillColor);
                }
                Draw(fill);
            }

            if (brush.BorderColor.A > 0 && brush.BorderThickness > 0)
            {
                // With radius 10 and thickness 4, Inner gives a ring from 6 to 10, Outer from 10
                // to 14, and Center from 8 to 12.
                float inner = radius - brush.BorderThickness;
                if (brush.BorderAlignment == BorderAlignment.Outer)
                    inner = radius;
                else if (brush.BorderAlignment == BorderAlignment.Center)
                    inner = radius - brush.BorderThickness * 0.5f;
                float outer = inner + brush.BorderThickness;
                // The clamp comes after outer is computed, so a border thicker than the radius
                // still ends at the outline. For example, radius 3 and thickness 4 with Inner give
                // a ring from 0 to 3.
                inner = Math.Max(0, inner);

                var ring = new VertexPositionColor[CircleSegments * 6];
                for (int i = 0; i < CircleSegments; i++)
                {
                    // Each quad joins two neighbouring angles at the inner and outer radius.
                    SetQuad(ring, i * 6,
                        center + CirclePoint(i, inner), center + CirclePoint(i, outer),
                        center + CirclePoint(i + 1, inner), center + CirclePoint(i + 1, outer),
                        brush.BorderColor);
                }
                Draw(ring);
            }
        }

        private static Vector2 CirclePoint(int index, float radius)
        {
            float angle = MathHelper.TwoPi * index / CircleSegments;
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * radius;
        }

        /// <summary>
        /// The triangles (a,b,c) and (c,b,d) share the diagonal b–c, so a and b must be the corners
        /// at one end and c and d the matching corners at the other.
        /// </summary>
        private static void SetQuad(VertexPositionColor[] vertices, int index, Vector2 a, Vector2 b, Vector2 c, Vector2 d, Color color)
        {
            vertices[index] = new VertexPositionColor(new Vector3(a, 0), color);
            vertices[index + 1] = new VertexPositionColor(new Vector3(b, 0), color);
            vertices[index + 2] = new VertexPositionColor(new Vector3(c, 0), color);
            vertices[index + 3] = new VertexPositionColor(new Vector3(c, 0), color);
            vertices[index + 4] = new VertexPositionColor(new Vector3(b, 0), color);
            vertices[index + 5] = new VertexPositionColor(new Vector3(d, 0), color);
        }

        private void Draw(VertexPositionColor[] vertices)
        {
            // Apply runs before every draw, so the device states that other drawing may have
            // changed are set again, and the current TransformMatrix and viewport size are used.
            Apply();
            // In a triangle list, every three vertices make one triangle.
            _graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, vertices.Length / 3);
        }
    }
}
