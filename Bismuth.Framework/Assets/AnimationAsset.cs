/*
 * Builds a runtime Animation from a deserialized description. It loads the named texture through
 * the content manager and copies the playback settings. It then fills the frame array from one of
 * three sources, tried in order: an explicit frame list, then a texture indexer with one frame per
 * cell, then the whole texture as one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bismuth.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace Bismuth.Framework.Assets
{
    [XmlType("Animation")]
    public class AnimationAsset : XmlAsset
    {
        public string TextureAssetName { get; set; }
        public float FPS { get; set; }
        public Vector2 Origin { get; set; }
        public AnimationMode Mode { get; set; }
        public AnimationDirection Direction { get; set; }

        public TextureIndexer TextureIndexer { get; set; }

        private List<FrameAsset> _frames = new List<FrameAsset>();
        public List<FrameAsset> Frames { get { return this._frames; } }

        public override object Load(XmlContentManager content)
        {
            Animation animation = new Animation();
            animation.Texture = content.Load<Texture2D>(this.TextureAssetName);
            animation.FPS = this.FPS;
            animation.Origin = this.Origin;
            animation.Mode = this.Mode;
            animation.Direction = this.Direction;

            // Explicit frames look up their rectangles through TextureIndexer by index, so this
            // branch needs an indexer as well. Per-frame rotation is authored in degrees and
            // converted here, e.g. 90 becomes about 1.571 radians.
            if (this.Frames.Count > 0)
            {
                animation.Frames = new Frame[this.Frames.Count];

                for (int i = 0; i < animation.Frames.Length; i++)
                {
                    animation.Frames[i].Origin = this.Frames[i].Origin;
                    animation.Frames[i].Rotation = MathHelper.ToRadians(this.Frames[i].Rotation);
                    animation.Frames[i].Rectangle = this.TextureIndexer.GetRectangle(animation.Texture, this.Frames[i].TextureIndex);
                }
            }
            else if (this.TextureIndexer != null)
            {
                // The indexer reports how many cells this texture has, and frame i takes cell i in
                // order.
                animation.Frames = new Frame[this.TextureIndexer.Count(animation.Texture)];

                for (int i = 0; i < animation.Frames.Length; i++)
                {
                    animation.Frames[i].Rectangle = this.TextureIndexer.GetRectangle(animation.Texture, i);
                }
            }
            else
            {
                // Fallback: a single frame covering the full texture, e.g. a 64x32 texture gives
                // Rectangle(0, 0, 64, 32).
                animation.Frames = new Frame[1];
                animation.Frames[0].Rectangle = new Rectangle(0, 0, animation.Texture.Width, animation.Texture.Height);
            }

            return animation;
        }
    }
}
