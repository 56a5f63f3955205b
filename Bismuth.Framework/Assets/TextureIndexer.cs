/*
 * Treats a texture as a grid of Width by Height cells separated by Space pixels, so a sprite sheet
 * can be addressed by one index. Count and GetRectangle work out the cells per row the same way,
 * so indexes run row by row from the top-left.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bismuth.Framework.Assets
{
    public class TextureIndexer
    {
        [XmlAttribute]
        public int Width { get; set; }

        [XmlAttribute]
        public int Height { get; set; }

        [XmlAttribute]
        public int Space { get; set; }

        public int Count(Texture2D texture)
        {
            var fullWidth = Space + Width;
            var fullHeight = Space + Height;

            // The texture gets one extra Space because the last cell has no gap after it: a
            // 100-pixel texture with Width 30 and Space 5 gives (5 + 100) / 35 = 3 cells at x 0,
            // 35 and 70. Partial cells are dropped, and Space + Width must be positive or the
            // division throws.
            var indexesPerRow = (Space + texture.Width) / fullWidth;
            var indexesPerColumn = (Space + texture.Height) / fullHeight;

            return indexesPerRow * indexesPerColumn;
        }

        public Rectangle GetRectangle(Texture2D texture, int index)
        {
            var fullWidth = Space + Width;
            var fullHeight = Space + Height;

            var indexesPerRow = (Space + texture.Width) / fullWidth;
            // With 3 cells per row, index 4 gives x 1 and y 1. The index is not checked against
            // Count, so a larger one gives a rectangle past the texture.
            var x = index % indexesPerRow;
            var y = index / indexesPerRow;

            return new Rectangle(fullWidth * x, fullHeight * y, Width, Height);
        }
    }
}
