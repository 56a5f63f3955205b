/*
 * Steps a PhysicsSimulator with hand-made bodies and links and checks gravity, damping, force and
 * link correction against exact numbers. Step builds a GameTime carrying only the elapsed time,
 * and the worked numbers below show how that time enters the integration.
 */
using System;
using Bismuth.Framework.Physics;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tropicalypse.Tests.Framework
{
    public class PhysicsTests
    {
        private static GameTime Step(double milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        [Fact]
        public void GravityAcceleratesFreeBodiesOnly()
        {
            var simulator = new PhysicsSimulator(new Vector2(0, 1.8f));
            var free = new Body();
            var fixedBody = new Body { IsFixed = true };
            var floating = new Body { IgnoreGravity = true };
            simulator.Add(free);
            simulator.Add(fixedBody);
            simulator.Add(floating);

            simulator.Update(Step(16));

            // Velocity 28.8 is 1.8 × 16 ms, and position 0.4608 is 28.8 × 0.016 s, so velocity is
            // updated first and then moves the body over the step in seconds.
            Assert.Equal(28.8f, free.Velocity.Y, 3);
            Assert.Equal(0.4608f, free.Position.Y, 4);
            // The fixed body and the body ignoring gravity both stay at the origin.
            Assert.Equal(Vector2.Zero, fixedBody.Position);
            Assert.Equal(Vector2.Zero, floating.Position);
        }

        [Fact]
        public void DampingLastsOneStep()
        {
            var simulator = new PhysicsSimulator();
            var body = new Body { Velocity = new Vector2(100, 100), Damping = new Vector2(0.5f, 1) };
            simulator.Add(body);

            simulator.Update(Step(2));
            // X goes 100 → 25, i.e. 100 × 0.5²; a damping of 1 leaves Y at 100.
            Assert.Equal(new Vector2(25, 100), body.Velocity);

            simulator.Update(Step(2));
            // The second step leaves the velocity unchanged, so the damping applied only to the
            // first step.
            Assert.Equal(new Vector2(25, 100), body.Velocity);
        }

        [Fact]
        public void HeavierBodyMovesLessAndForceLastsOneStep()
        {
            var simulator = new PhysicsSimulator();
            var body = new Body { Mass = 4, Force = new Vector2(8, 0) };
            simulator.Add(body);

            simulator.Update(Step(10));
            simulator.Update(Step(10));

            // Force 8 on mass 4 is an acceleration of 2, and 2 × 10 ms = 20; two applied steps
            // would give 40, so the force counted once.
            Assert.Equal(20f, body.Velocity.X, 4);
        }

        [Theory]
        [InlineData(InfluenceMode.TwoWay, 1, 11)]
        [InlineData(InfluenceMode.OneWayToB, 0, 10)]
        [InlineData(InfluenceMode.OneWayToA, 2, 12)]
        public void LinkPullsBodiesBackToItsLength(InfluenceMode influence, float expectedA, float expectedB)
        {
            // One iteration means a single correction; the bodies start 12 apart on a link of
            // length 10, an overshoot of 2.
            var simulator = new PhysicsSimulator { LinkIterations = 1 };
            var a = new Body();
            var b = new Body { Position = new Vector2(12, 0) };
            simulator.Add(a);
            simulator.Add(b);
            simulator.Add(new Link(a, b, 10) { Influence = influence });

            simulator.Update(Step(16));

            // TwoWay splits the 2 so each body moves 1; OneWayToB moves only B, to 10; OneWayToA
            // moves only A, to 2.
            Assert.Equal(expectedA, a.Position.X, 4);
            Assert.Equal(expectedB, b.Position.X, 4);
            // The velocity is rebuilt from how far the link moved the body in the step.
            Assert.Equal(expectedA * 1000 / 16, a.Velocity.X, 2);
        }
    }
}
