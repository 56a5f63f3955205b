/*
 * The framework's content manager over MonoGame's. A loaded IAsset becomes its runtime object
 * through IAsset.Load, an AssetCollection becomes a LazyContentCollection, and anything else
 * (textures, fonts) is handed on as MonoGame loads it. Results are kept per file name; a new
 * instance is built from the asset again and not kept. A key picks one item of a file that is an
 * IContentCollection, such as a sprite sheet's frame or an asset of a collection.
 */
using System.Collections.Generic;

using Bismuth.Framework.Assets;

namespace Bismuth.Framework.Content
{
    public class BismuthContentManager : IContentManager
    {
        private readonly Microsoft.Xna.Framework.Content.ContentManager _content;
        private readonly Dictionary<string, object> _loaded = new Dictionary<string, object>();

        public BismuthContentManager(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            _content = content;
        }

        public T Load<T>(string assetName)
        {
            return Load<T>(assetName, false);
        }

        public T Load<T>(string assetName, bool newInstance)
        {
            object value;
            if (newInstance || !_loaded.TryGetValue(assetName, out value))
            {
                value = Create(_content.Load<object>(assetName));

                if (!newInstance)
                {
                    _loaded.Add(assetName, value);
                }
            }

            return (T)value;
        }

        public T Load<T>(string assetName, string assetKey)
        {
            return Load<T>(assetName, assetKey, false);
        }

        /// <summary>
        /// With newInstance the whole file is built anew, so the item is fresh as well.
        /// </summary>
        public T Load<T>(string assetName, string assetKey, bool newInstance)
        {
            return (T)Load<IContentCollection>(assetName, newInstance)[assetKey];
        }

        private object Create(object content)
        {
            var asset = content as IAsset;
            if (asset != null)
                return asset.Load(this);

            var assets = content as AssetCollection;
            if (assets != null)
                return new LazyContentCollection(this, assets);

            return content;
        }
    }
}
