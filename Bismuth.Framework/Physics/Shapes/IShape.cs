/*
 * Shape contract: a local bounding box, and the moment of inertia for a given mass.
 */
namespace Bismuth.Framework.Physics.Shapes
{
    public interface IShape
    {
        BoundingBox2D BoundingBox { get; }

        float ComputeMomentOfInertia(float mass);
    }
}
