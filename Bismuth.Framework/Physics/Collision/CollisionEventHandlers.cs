/*
 * Delegates for the Colliding event, whose handlers may cancel the pair, and for the Collision
 * event.
 */
namespace Bismuth.Framework.Physics.Collision
{
    public delegate void CollidingEventHandler(object sender, CollidingEventArgs e);

    public delegate void CollisionEventHandler(object sender, CollisionEventArgs e);
}
