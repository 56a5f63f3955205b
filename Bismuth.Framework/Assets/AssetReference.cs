/*
 * Points at a content item by file name and an optional item key, and resolves it through an
 * IContentManager. The untyped Load always asks the manager, while the typed Load returns the
 * type's default when no file name is set.
 */
using Microsoft.Xna.Framework.Content;

using Bismuth.Framework.Content;

namespace Bismuth.Framework.Assets
{
    public class AssetReference : IAsset
    {
        [ContentSerializer(Optional = true)]
        public string Name { get; set; }

        [ContentSerializer(Optional = true)]
        public string FileName { get; set; }

        [ContentSerializer(Optional = true)]
        public string ItemName { get; set; }

        [ContentSerializer(Optional = true)]
        public bool NewInstance { get; set; }

        public object Load(Content.IContentManager contentManager)
        {
            // A null or empty ItemName loads the whole file. Otherwise the two-argument overload
            // picks one keyed item inside it.
            return string.IsNullOrEmpty(ItemName) ? contentManager.Load<object>(FileName) : contentManager.Load<object>(FileName, ItemName);
        }

        public T Load<T>(Content.IContentManager contentManager)
        {
            // An unset file name gives default(T), which is null for reference types, and the
            // content manager is not called.
            if (string.IsNullOrEmpty(FileName))
                return default(T);

            return string.IsNullOrEmpty(ItemName) ? contentManager.Load<T>(FileName) : contentManager.Load<T>(FileName, ItemName);
        }
    }
}
