/*
 * Contract for content-serialized assets: each has a name and a Load that turns the description
 * into its runtime object.
 */
using Microsoft.Xna.Framework.Content;

namespace Bismuth.Framework.Content
{
    /// <summary>
    /// Represents a xml serializable asset.
    /// </summary>
    public interface IAsset
    {
        [ContentSerializer(FlattenContent = true)]
        string Name { get; set; }

        object Load(IContentManager contentManager);
    }
}
