/*
 * Modes for how a link influences its bodies: both ways, one way toward A, or one way toward B.
 */
namespace Bismuth.Framework.Physics
{
    public enum InfluenceMode
    {
        TwoWay,
        OneWayToA,
        OneWayToB
    }
}
