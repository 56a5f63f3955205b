/*
 * The base IVisual. Its Transform scales (negatively on a flipped axis), rotates and then moves
 * the visual to Position, so a child's Position is measured from its parent's pivot; Origin only
 * shifts what the visual itself shows. The World values combine the transform with the whole
 * parent chain: scale and opacity multiply, flips toggle, and a parent flipped on one axis turns a
 * child's rotation the other way. A plain Visual shows nothing: its bounds are an empty box at
 * the origin point and it is never hit.
 */
using System;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.Visuals
{
    public class Visual : IVisual
    {
        private int _zIndex;

        public Visual()
        {
            Children = new VisualCollection(this);
            Scale = 1;
            Color = Color.White;
            Opacity = 1;
            IsVisible = true;
        }

        public string Name { get; set; }

        public Vector2 Origin { get; set; }
        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public float Scale { get; set; }

        public Color Color { get; set; }
        public float Opacity { get; set; }
        public bool IsVisible { get; set; }

        public bool FlipH { get; set; }
        public bool FlipV { get; set; }

        public Matrix Transform
        {
            get
            {
                return Matrix.CreateScale(FlipH ? -Scale : Scale, FlipV ? -Scale : Scale, 1)
                    * Matrix.CreateRotationZ(Rotation)
                    * Matrix.CreateTranslation(Position.X, Position.Y, 0);
            }
        }

        public Matrix WorldTransform
        {
            get { return Parent == null ? Transform : Transform * Parent.WorldTransform; }
        }

        public Vector2 WorldPosition
        {
            get
            {
                var world = WorldTransform;
                return new Vector2(world.M41, world.M42);
            }
        }

        public float WorldRotation
        {
            get
            {
                if (Parent == null)
                    return Rotation;

                // A mirror on one axis reverses the turning direction of everything under it.
                bool mirrored = Parent.WorldFlipH != Parent.WorldFlipV;
                return Parent.WorldRotation + (mirrored ? -Rotation : Rotation);
            }
        }

        public float WorldScale
        {
            get { return Parent == null ? Scale : Scale * Parent.WorldScale; }
        }

        public bool WorldFlipH
        {
            get { return Parent == null ? FlipH : FlipH != Parent.WorldFlipH; }
        }

        public bool WorldFlipV
        {
            get { return Parent == null ? FlipV : FlipV != Parent.WorldFlipV; }
        }

        public float WorldOpacity
        {
            get { return Parent == null ? Opacity : Opacity * Parent.WorldOpacity; }
        }

        public int ZIndex
        {
            get { return _zIndex; }
            set
            {
                if (_zIndex == value)
                    return;

                _zIndex = value;
                var handler = ZIndexChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler ZIndexChanged;

        public VisualCollection Children { get; private set; }

        public IVisual Parent { get; set; }

        public virtual bool HitTest(Vector2 position)
        {
            return false;
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual BoundingBox2D GetBounds()
        {
            return new BoundingBox2D(-Origin, -Origin);
        }

        /// <summary>
        /// The box around the four corners of GetBounds after the world transform.
        /// </summary>
        public BoundingBox2D GetTransformedBounds()
        {
            var bounds = GetBounds();
            var world = WorldTransform;

            var a = Vector2.Transform(bounds.Min, world);
            var b = Vector2.Transform(bounds.Max, world);
            var c = Vector2.Transform(new Vector2(bounds.Min.X, bounds.Max.Y), world);
            var d = Vector2.Transform(new Vector2(bounds.Max.X, bounds.Min.Y), world);

            return new BoundingBox2D(Vector2.Min(Vector2.Min(a, b), Vector2.Min(c, d)), Vector2.Max(Vector2.Max(a, b), Vector2.Max(c, d)));
        }
    }
}
