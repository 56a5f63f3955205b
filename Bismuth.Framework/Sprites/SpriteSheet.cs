/*
 * Wraps one texture and an array of sprite frames. Frames can be fetched by position or by a name
 * from a dictionary, and both routes return the same frame objects. Through the content collection
 * interface, the sheet can also serve frames by name.
 */
using Bismuth.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Bismuth.Framework.Sprites
{
    public class SpriteSheet : IContentCollection
    {
        private Texture2D _texture;
        private SpriteFrame[] _frames;
        private Dictionary<string, SpriteFrame> _dictionary;

        public SpriteSheet(Texture2D texture, SpriteFrame[] frames, Dictionary<string, SpriteFrame> dictionary)
        {
            _texture = texture;
            _frames = frames;
            _dictionary = dictionary;
        }

        public Texture2D Texture
        {
            get
            {
                return _texture;
            }
            set
            {
                _texture = value;
            }
        }

        public int Count
        {
            get
            {
                return _frames.Length;
            }
        }

        public SpriteFrame this[int index]
        {
            get
            {
                return _frames[index];
            }
        }

        public SpriteFrame this[string name]
        {
            get
            {
                // Throws KeyNotFoundException for an unknown name.
                return _dictionary[name];
            }
        }

        public void AddNameForIndex(string name, int index)
        {
            // Gives an existing frame a second name that points to the same object. Dictionary.Add
            // throws on a name already present, and the array access throws on an index outside
            // 0..Count-1.
            _dictionary.Add(name, _frames[index]);
        }

        /// <summary>
        /// Explicit interface implementation that returns the named frame as object, so the sheet
        /// can act wherever an IContentCollection is expected.
        /// </summary>
        object IContentCollection.this[string name]
        {
            get
            {
                return this[name];
            }
        }
    }
}
