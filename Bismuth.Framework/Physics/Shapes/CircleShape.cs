/*
 * A circle shape centred on the local origin. Its bounding box runs from minus the radius to plus
 * the radius on both axes.
 */
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Physics.Shapes
{
    public class CircleShape : IShape
    {
        public CircleShape(float radius)
        {
            Radius = radius;
        }

        public float Radius { get; set; }

        public BoundingBox2D BoundingBox
        {
            get { return new BoundingBox2D(new Vector2(-Radius), new Vector2(Radius)); }
        }

        public float ComputeMomentOfInertia(float mass)
        {
            // Moment of inertia of a solid disc, m·r²/2. For example, mass 4 and radius 3 give 18.
            return 0.5f * mass * Radius * Radius;
        }
    }
}
