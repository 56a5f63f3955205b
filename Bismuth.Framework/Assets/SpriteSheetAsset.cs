/*
 * Loads a sprite sheet from its data. It loads the referenced texture if there is one, then loads
 * each frame asset and points every frame at that texture. Named frames are indexed without regard
 * to case, and the frames, the names and the texture are handed to a new SpriteSheet.
 */
using Bismuth.Framework.Content;
using Bismuth.Framework.Sprites;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bismuth.Framework.Assets
{
    public class SpriteSheetAsset : IAsset
    {
        [ContentSerializer(Optional = true)]
        public string Name
        {
            get;
            set;
        }

        public AssetReference Texture
        {
            get;
            set;
        }

        /// <summary>
        /// The list is exposed without a setter, so it can only be filled in place.
        /// </summary>
        public List<SpriteFrameAsset> Frames
        {
            get
            {
                return _frames;
            }
        }

        public object Load(IContentManager contentManager)
        {
            Texture2D texture = null;
            // Without a texture reference the sheet and all its frames get a null texture.
            if (Texture != null)
            {
                texture = Texture.Load<Texture2D>(contentManager);
            }
            var frames = new SpriteFrame[Frames.Count];
            var dictionary = new Dictionary<string, SpriteFrame>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < Frames.Count; i++)
            {
                var frameAsset = Frames[i];
                frames[i] = (SpriteFrame)frameAsset.Load(contentManager);
                // The sheet's texture replaces whatever texture the frame loaded with.
                frames[i].Texture = texture;

                // Unnamed frames can be reached only by index. A repeated name, even one differing
                // only in case, makes Dictionary.Add throw.
                if (!string.IsNullOrEmpty(frameAsset.Name))
                {
                    dictionary.Add(frameAsset.Name, frames[i]);
                }
            }

            return new SpriteSheet(texture, frames, dictionary);
        }

        private List<SpriteFrameAsset> _frames = new List<SpriteFrameAsset>();

    }
}
