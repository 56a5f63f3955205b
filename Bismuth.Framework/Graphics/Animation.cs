/*
 * Plays a sprite-sheet animation made of a texture, an array of frames and a current frame index.
 * Update moves the index by elapsed game time at the FPS rate, forward or backward, and handles
 * the ends as a one-shot, a loop or a ping-pong. Draw then renders the current frame with
 * SpriteBatch. Play, Stop and Reset set the state that gates Update, and Frames must hold at least
 * one frame before Draw is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Bismuth.Framework.Graphics
{
    public enum AnimationDirection
    {
        Forward,
        Reverse,
    }

    public enum AnimationMode
    {
        Once,
        Loop,
        PingPong,
    }

    public enum AnimationState
    {
        Stopped,
        Playing,
        Finished
    }

    /// <summary>
    /// A frame has a source rectangle in the texture, an origin offset that is added to the
    /// animation's shared Origin, and a rotation that is added to any rotation passed to Draw.
    /// </summary>
    public struct Frame
    {
        public Rectangle Rectangle;
        public Vector2 Origin;
        public float Rotation;

        public Frame(Frame frame)
        {
            Rectangle = frame.Rectangle;
            Origin = frame.Origin;
            Rotation = frame.Rotation;
        }
    }

    public class Animation
    {
        public Texture2D Texture { get; set; }
        public Vector2 Origin { get; set; }
        public Frame[] Frames { get; set; }
        public int FrameIndex { get; set; }
        public AnimationMode Mode { get; set; }
        public AnimationDirection Direction { get; set; }
        public AnimationState State { get; private set; }
        /// <summary>
        /// FrameTimeSpan holds the rate in frames per millisecond: setting FPS to 10 stores 0.01,
        /// and the getter multiplies that back by 1000.
        /// </summary>
        public float FPS
        {
            get { return FrameTimeSpan * 1000; }
            set { FrameTimeSpan = value * 0.001f; }
        }
        /// <summary>
        /// Fractional progress toward the next frame, counted in frames; Update steps the index
        /// each time this goes above 1.
        /// </summary>
        public float FrameTime { get; private set; }
        public float FrameTimeSpan { get; private set; }

        public Animation()
        { }

        public Animation(Texture2D texture, Vector2 origin, float fps, AnimationMode mode)
        {
            Texture = texture;
            Origin = origin;
            FPS = fps;
            Mode = mode;
        }

        /// <summary>
        /// Copies the texture reference, origin, rate, mode and a new frame array. Because Frame is
        /// a struct, the cloned frames can be edited without changing the source. FrameIndex,
        /// Direction and State are not copied, so the copy starts at frame 0, Forward and Stopped.
        /// The source's Frames must not be null.
        /// </summary>
        public Animation(Animation animation)
        {
            Texture = animation.Texture;
            Origin = animation.Origin;
            FPS = animation.FPS;
            Mode = animation.Mode;
            Frames = (Frame[])animation.Frames.Clone();
        }

        /// <summary>
        /// Play does not rewind. After a Once animation finishes, call Reset first, or the next
        /// step past the end marks it Finished again.
        /// </summary>
        public void Play()
        {
            State = AnimationState.Playing;
        }

        public void Stop()
        {
            State = AnimationState.Stopped;
        }

        /// <summary>
        /// Direction is left as it is, so a reversed animation restarts from frame 0 still stepping
        /// backward.
        /// </summary>
        public void Reset()
        {
            FrameIndex = 0;
            FrameTime = 0;
            State = AnimationState.Stopped;
        }

        public void Update(GameTime gameTime)
        {
            if (State == AnimationState.Playing)
            {
                var elapsedMilliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                // At 10 FPS, FrameTimeSpan is 0.01, so a 16.7 ms update adds about 0.167 frames.
                FrameTime += elapsedMilliseconds * FrameTimeSpan;

                // This is a loop so that one long update can advance several frames, and the
                // leftover fraction carries into the next call. The test is strictly greater than
                // 1, so exactly 1 waits for the next update.
                while (FrameTime > 1)
                {
                    FrameTime -= 1;

                    if (Direction == AnimationDirection.Forward)
                        FrameIndex += 1;
                    else if (Direction == AnimationDirection.Reverse)
                        FrameIndex -= 1;

                    // PingPong turns at the ends without repeating the end frame. With 4 frames,
                    // stepping from 3 to 4 turns Reverse at index 2, and stepping from 0 to -1
                    // turns Forward at index 1. A single frame stays at 0.
                    if (Mode == AnimationMode.PingPong)
                    {
                        if (FrameIndex < 0)
                        {
                            Direction = AnimationDirection.Forward;
                            FrameIndex = (Frames.Length > 1 ? 1 : 0);
                        }
                        else if (FrameIndex > Frames.Length - 1)
                        {
                            Direction = AnimationDirection.Reverse;
                            FrameIndex = (Frames.Length > 1 ? Frames.Length - 2 : 0);
                        }
                    }
                    else if (Mode == AnimationMode.Loop)
                    {
                        // Loop wraps around: stepping past the last frame goes to 0, and stepping
                        // back from 0 goes to the last frame.
                        if (FrameIndex < 0)
                            FrameIndex = Frames.Length - 1;
                        else if (FrameIndex > Frames.Length - 1)
                            FrameIndex = 0;
                    }
                    else if (Mode == AnimationMode.Once)
                    {
                        // Once clamps to the end frame it ran past. It clears FrameTime so the
                        // while loop stops, and sets Finished so later updates do nothing.
                        if (FrameIndex < 0)
                        {
                            FrameIndex = 0;
                            FrameTime = 0;
                            State = AnimationState.Finished;
                        }
                        else if (FrameIndex > Frames.Length - 1)
                        {
                            FrameIndex = Frames.Length - 1;
                            FrameTime = 0;
                            State = AnimationState.Finished;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the current frame at scale 1 with a white tint, using only the frame's own
        /// rotation. FrameIndex must be inside Frames.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects effects, float layerDepth)
        {
            var rectangle = Frames[FrameIndex].Rectangle;
            // The pivot is the shared Origin plus the frame's offset, in source-rectangle pixels.
            var origin = Origin + Frames[FrameIndex].Origin;

            // Mirrors the pivot inside the source rectangle so the sprite flips about the same
            // point: a 32-wide frame with origin X 10 gets origin X 22.
            if (effects == SpriteEffects.FlipHorizontally)
                origin.X = rectangle.Width - origin.X;

            if (effects == SpriteEffects.FlipVertically)
                origin.Y = rectangle.Height - origin.Y;

            spriteBatch.Draw(
                Texture,
                position,
                rectangle,
                Color.White,
                Frames[FrameIndex].Rotation,
                origin,
                1.0f,
                effects,
                layerDepth);
        }

        /// <summary>
        /// Same as the overload above, but adds the caller's rotation to the frame's rotation and
        /// applies a uniform scale.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, float rotation, float scale, SpriteEffects effects, float layerDepth)
        {
            var rectangle = Frames[FrameIndex].Rectangle;
            var origin = Origin + Frames[FrameIndex].Origin;

            if (effects == SpriteEffects.FlipHorizontally)
                origin.X = rectangle.Width - origin.X;

            if (effects == SpriteEffects.FlipVertically)
                origin.Y = rectangle.Height - origin.Y;

            spriteBatch.Draw(
                Texture,
                position,
                rectangle,
                Color.White,
                rotation + Frames[FrameIndex].Rotation,
                origin,
                scale,
                effects,
                layerDepth);
        }

        /// <summary>
        /// Same as the overload above, with a caller-chosen tint in place of white.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, Color color, float rotation, float scale, SpriteEffects effects, float layerDepth)
        {
            var rectangle = Frames[FrameIndex].Rectangle;
            var origin = Origin + Frames[FrameIndex].Origin;

            if (effects == SpriteEffects.FlipHorizontally)
                origin.X = rectangle.Width - origin.X;

            if (effects == SpriteEffects.FlipVertically)
                origin.Y = rectangle.Height - origin.Y;

            spriteBatch.Draw(
                Texture,
                position,
                rectangle,
                color,
                rotation + Frames[FrameIndex].Rotation,
                origin,
                scale,
                effects,
                layerDepth);
        }

        /// <summary>
        /// The caller's origin is added after the flip, so it is not mirrored; it moves the pivot,
        /// in source pixels, on top of the animation and frame origins.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            var rectangle = Frames[FrameIndex].Rectangle;
            var myOrigin = Origin + Frames[FrameIndex].Origin;

            if (effects == SpriteEffects.FlipHorizontally)
                myOrigin.X = rectangle.Width - myOrigin.X;

            if (effects == SpriteEffects.FlipVertically)
                myOrigin.Y = rectangle.Height - myOrigin.Y;

            spriteBatch.Draw(
                Texture,
                position,
                rectangle,
                color,
                rotation + Frames[FrameIndex].Rotation,
                origin + myOrigin,
                scale,
                effects,
                layerDepth);
        }
    }
}
