/*
 * The loadable description of a visual and its child visuals. The public Load makes a plain
 * Visual; derived assets make their own visual type and fill it through the protected Load, which
 * copies the common values and loads every child asset, in list order, into its Children. All
 * values are optional, and an absent one keeps the visual's default.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using Bismuth.Framework.Content;
using Bismuth.Framework.Visuals;

namespace Bismuth.Framework.Assets
{
    public class VisualAsset : IAsset
    {
        public VisualAsset()
        {
            Scale = 1;
            Color = Color.White;
            Opacity = 1;
            IsVisible = true;
        }

        [ContentSerializer(Optional = true)]
        public string Name { get; set; }

        [ContentSerializer(Optional = true)]
        public Vector2 Origin { get; set; }

        [ContentSerializer(Optional = true)]
        public Vector2 Position { get; set; }

        [ContentSerializer(Optional = true)]
        public float Rotation { get; set; }

        [ContentSerializer(Optional = true)]
        public float Scale { get; set; }

        [ContentSerializer(Optional = true)]
        public Color Color { get; set; }

        [ContentSerializer(Optional = true)]
        public float Opacity { get; set; }

        [ContentSerializer(Optional = true)]
        public bool IsVisible { get; set; }

        [ContentSerializer(Optional = true)]
        public bool FlipH { get; set; }

        [ContentSerializer(Optional = true)]
        public bool FlipV { get; set; }

        [ContentSerializer(Optional = true)]
        public int ZIndex { get; set; }

        [ContentSerializer(Optional = true)]
        public List<VisualAsset> Children
        {
            get { return _children; }
        }

        private List<VisualAsset> _children = new List<VisualAsset>();

        protected virtual void Load(IContentManager contentManager, Visual visual)
        {
            visual.Name = Name;
            visual.Origin = Origin;
            visual.Position = Position;
            visual.Rotation = Rotation;
            visual.Scale = Scale;
            visual.Color = Color;
            visual.Opacity = Opacity;
            visual.IsVisible = IsVisible;
            visual.FlipH = FlipH;
            visual.FlipV = FlipV;
            visual.ZIndex = ZIndex;

            foreach (var child in Children)
            {
                visual.Children.Add((IVisual)child.Load(contentManager));
            }
        }

        public virtual object Load(IContentManager contentManager)
        {
            var visual = new Visual();
            Load(contentManager, visual);
            return visual;
        }
    }
}
