/*
 * Builds a storyboard from a StoryboardAsset, binds it to a small visual tree by name and steps it
 * with chosen elapsed times to check key frames, easing, play modes and fill behaviours; the last
 * test drives ColorAnimation and OriginAnimation directly by frame time. At 10 FPS every 100 ms is
 * one frame, which is how the step lengths below turn into frame times. Each Load returns a fresh
 * storyboard and tree, so tests share no state.
 */
using System;
using Bismuth.Framework.Assets;
using Bismuth.Framework.Sprites;
using Bismuth.Framework.Storyboarding;
using Bismuth.Framework.Storyboarding.EasingFunctions;
using Bismuth.Framework.Visuals;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tropicalypse.Tests.Framework
{
    public class StoryboardTests
    {
        /// <summary>
        /// Appended to a type's full name, it gives the assembly-qualified name the asset's type
        /// strings use.
        /// </summary>
        private const string Framework = ", Bismuth.Framework";

        private static GameTime Step(double milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        /// <summary>
        /// Ten frames at ten frames a second: the arm turns by key frames 0, 0.2 (frame 3) and 0.4
        /// (frame 6), while the head's scale eases linearly from 1 to 2 over frames 2 to 6.
        /// </summary>
        private static (Storyboard, IVisual arm, IVisual head) Load(AnimationMode mode, FillBehavior scaleFill = FillBehavior.HoldEnd)
        {
            // The Visual reference is empty, so the loaded storyboard has no visual until one is
            // set below.
            var asset = new StoryboardAsset { FrameCount = 10, FPS = 10, Mode = mode, Visual = new AssetReference() };
            // The key frames are listed out of order, and the expected rotations (0 at frame 1.5,
            // 0.2 at frame 4, 0.4 at frame 7) show each value holds until the next key frame by
            // frame time, not list order.
            asset.Animations.Add(new PropertyAnimationUsingKeyFramesAsset
            {
                TargetName = "Arm", EndFrame = 10, Duration = 10, IsEnabled = true,
                KeyFrames = new[]
                {
                    new PropertyKeyFrameAsset { KeyFrameType = typeof(RotationKeyFrame).FullName + Framework, FrameTime = 0, Value = 0f },
                    new PropertyKeyFrameAsset { KeyFrameType = typeof(RotationKeyFrame).FullName + Framework, FrameTime = 6, Value = 0.4f },
                    new PropertyKeyFrameAsset { KeyFrameType = typeof(RotationKeyFrame).FullName + Framework, FrameTime = 3, Value = 0.2f },
                },
            });
            // The head's scale starts at frame 2 and eases over 4 frames; scaleFill decides what
            // follows frame 6.
            asset.Animations.Add(new PropertyAnimationUsingEasingAsset
            {
                TargetName = "Head", BeginFrame = 2, EndFrame = 10, Duration = 4, IsEnabled = true, FillBehavior = scaleFill,
                AnimationType = typeof(ScaleAnimation).FullName + Framework, EasingFunction = new LinearEase(), From = 1f, To = 2f,
            });

            // Load is given no content manager.
            var storyboard = (Storyboard)asset.Load(null);
            Assert.Null(storyboard.Visual);

            var root = new Visual { Name = "Girl" };
            var arm = new Visual { Name = "Arm" };
            var head = new Visual { Name = "Head" };
            root.Children.Add(arm);
            arm.Children.Add(head);
            storyboard.Visual = root;
            // Initialize reads Visual to resolve targets, so it must come after Visual is set;
            // Head is found although it is nested under Arm.
            storyboard.Initialize();
            // Initialize ends with Reset, which stops the storyboard, so Play must follow it.
            storyboard.Play();
            return (storyboard, arm, head);
        }

        [Fact]
        public void KeyFramesAndEasedValuesLandOnTheNamedTargets()
        {
            var (storyboard, arm, head) = Load(AnimationMode.Once);

            // 150 ms is frame 1.5, before the head's BeginFrame of 2, so its scale is untouched.
            storyboard.Update(Step(150));
            Assert.Equal(0f, arm.Rotation);
            Assert.Equal(1f, head.Scale);

            // Frame 4 is 2 of the head's 4 frames: 1 + 1 × 0.5 = 1.5.
            storyboard.Update(Step(250));
            Assert.Equal(0.2f, arm.Rotation);
            Assert.Equal(1.5f, head.Scale, 4);

            // Frame 7 is 5 frames after BeginFrame, past the duration of 4, so HoldEnd keeps the
            // scale at 2.
            storyboard.Update(Step(300));
            Assert.Equal(0.4f, arm.Rotation);
            Assert.Equal(2f, head.Scale);
        }

        [Fact]
        public void OnceFinishesOnTheLastFrameAndResetRewinds()
        {
            var (storyboard, arm, _) = Load(AnimationMode.Once);

            // 1500 ms would be frame 15; Once clamps it to 10 and finishes.
            storyboard.Update(Step(1500));
            Assert.Equal(AnimationState.Finished, storyboard.State);
            Assert.Equal(10f, storyboard.FrameTime);

            arm.Rotation = 1;
            // A finished storyboard's Update returns at once, so the hand-set rotation survives.
            storyboard.Update(Step(100));
            Assert.Equal(1f, arm.Rotation);

            // Reset rewinds a forward storyboard to frame 0; after Play, 100 ms reaches frame 1,
            // where the arm is back at 0.
            storyboard.Reset();
            storyboard.Play();
            storyboard.Update(Step(100));
            Assert.Equal(AnimationState.Playing, storyboard.State);
            Assert.Equal(0f, arm.Rotation);
        }

        [Fact]
        public void LoopWrapsAndPingPongTurns()
        {
            var (loop, loopArm, _) = Load(AnimationMode.Loop);
            // Loop: frame 12 wraps to 12 % 10 = 2, where the arm still has key frame 0's value.
            loop.Update(Step(1200));
            Assert.Equal(2f, loop.FrameTime, 3);
            Assert.Equal(0f, loopArm.Rotation);
            Assert.Equal(AnimationState.Playing, loop.State);

            var (pingPong, _, _) = Load(AnimationMode.PingPong);
            // PingPong: frame 12 passes 10 and folds back to 2 × 10 − 12 = 8, now running in
            // reverse.
            pingPong.Update(Step(1200));
            Assert.Equal(8f, pingPong.FrameTime, 3);
            Assert.Equal(AnimationDirection.Reverse, pingPong.Direction);
            // Nine frames back from 8 reach −1, which folds to 1 and turns forward again.
            pingPong.Update(Step(900));
            Assert.Equal(1f, pingPong.FrameTime, 3);
            Assert.Equal(AnimationDirection.Forward, pingPong.Direction);
        }

        [Theory]
        [InlineData(FillBehavior.HoldEnd, 2f)]
        [InlineData(FillBehavior.Repeat, 1.75f)]
        [InlineData(FillBehavior.ReverseAndRepeat, 1.25f)]
        public void FillBehaviorDecidesWhatFollowsTheDuration(FillBehavior fill, float expectedScale)
        {
            var (storyboard, _, head) = Load(AnimationMode.Once, fill);

            // Frame 9 is 7 frames after BeginFrame: 3 past the duration of 4.
            storyboard.Update(Step(900));

            // Seven frames past BeginFrame: HoldEnd keeps 4, giving 2; Repeat takes 7 % 4 = 3,
            // giving 1.75; ReverseAndRepeat takes 7 % 8 = 7 > 4, so 8 − 7 = 1, giving 1.25.
            Assert.Equal(expectedScale, head.Scale, 4);
        }

        [Fact]
        public void ColorAndOriginAnimationsEaseEachComponent()
        {
            // Driven directly without a storyboard, so the default BeginFrame of 0 applies and
            // Update takes frame times.
            var color = new ColorAnimation { From = Color.Black, To = new Color(200, 100, 40, 255), Duration = 4, EndFrame = 4, EasingFunction = new LinearEase() };
            var origin = new OriginAnimation { From = Vector2.Zero, To = new Vector2(10, 20), Duration = 4, EndFrame = 4, EasingFunction = new LinearEase() };
            var target = new Visual();
            color.Target = origin.Target = target;

            // Frame 2 of 4 is halfway, so the colour should be about (100, 50, 20), with the
            // ranges allowing for byte rounding, and the origin (5, 10).
            color.Update(2);
            origin.Update(2);
            Assert.InRange(target.Color.R, 99, 101);
            Assert.InRange(target.Color.G, 49, 51);
            Assert.InRange(target.Color.B, 19, 21);
            Assert.Equal(new Vector2(5, 10), target.Origin);

            var halfway = target.Color;
            // A disabled animation's Update returns at once, so the colour stays halfway while the
            // origin reaches its To value.
            color.IsEnabled = false;
            color.Update(4);
            origin.Update(4);
            Assert.Equal(halfway, target.Color);
            Assert.Equal(new Vector2(10, 20), target.Origin);
        }
    }
}
