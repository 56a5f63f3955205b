/*
 * Builds a hanging chain of physics bodies from the children of the visual named "Braid" and
 * copies the simulated positions back onto those children each frame. Load must run before Update.
 * It anchors one body at the braid visual and adds one body for each child not named "Shoulder".
 * Each body is linked to the one before it and registered with the world's physics simulator.
 * Update pins the anchor to the visual, then moves each child to its body's position expressed in
 * the braid's local space.
 */
using Bismuth.Framework;
using Bismuth.Framework.Environment;
using Bismuth.Framework.Physics;
using Bismuth.Framework.Platformer;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Tropicalypse.Actors
{
    public class Braid
    {
        /// <summary>
        /// Indexed by child position, so a skipped "Shoulder" child leaves a null slot in both
        /// arrays.
        /// </summary>
        public IVisual[] Visuals;
        public Body[] Bodies;
        public IVisual BraidHook;
        public Body BraidBody;
        private IVisual ShoulderHook;
        private Body ShoulderBody;

        public void Load(IVisual visual, World world)
        {
            BraidHook = VisualTreeHelper.FindVisual(visual, "Braid");
            BraidBody = new Body();
            // Position and PreviousPosition are set to the same point so the body starts from the
            // visual's current world position.
            BraidBody.Position = BraidBody.PreviousPosition = BraidHook.WorldPosition;

            Body previous = BraidBody;
            world.PhysicsSimulator.Add(BraidBody);

            Visuals = new IVisual[BraidHook.Children.Count];
            Bodies = new Body[BraidHook.Children.Count];

            for (int i = 0; i < BraidHook.Children.Count; i++)
            {
                if (BraidHook.Children[i].Name == "Shoulder")
                {
                    // A skipped child does not change previous, so the next child links straight
                    // to the body before the skipped one.
                    continue;
                }

                IVisual target = BraidHook.Children[i];

                Body body = new Body();
                body.Position = body.PreviousPosition = target.WorldPosition;
                world.PhysicsSimulator.Add(body);

                // The rest length is the distance at load time, so the chain settles into the pose
                // drawn in the visual.
                Link link = new Link(previous, body, (body.Position - previous.Position).Length());

                // Both the first link (from the anchor) and the last link are given OneWayToB
                // influence; the links in between keep their default.
                if (i == 0)
                {
                    link.Influence = InfluenceMode.OneWayToB;
                }

                if (i == BraidHook.Children.Count - 1)
                {
                    link.Influence = InfluenceMode.OneWayToB;
                }

                world.PhysicsSimulator.Add(link);

                Visuals[i] = target;
                Bodies[i] = body;

                previous = body;
            }
        }

        public void Update()
        {
            // Re-pinned every frame so the head of the chain follows the animated braid visual
            // instead of the simulation.
            BraidBody.Position = BraidBody.PreviousPosition = BraidHook.WorldPosition;

            for (int i = 0; i < Bodies.Length; i++)
            {
                if (Bodies[i] == null)
                {
                    continue;
                }

                // Multiplying by the inverse of the braid's world transform turns the simulated
                // world position into the child's local position.
                Visuals[i].Position = Vector2.Transform(Bodies[i].Position, Matrix.Invert(BraidHook.WorldTransform));
            }
        }
    }
}
