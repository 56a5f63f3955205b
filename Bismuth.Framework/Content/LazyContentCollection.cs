/*
 * Turns asset names into loaded content on first request. The indexer checks a cache, and on a
 * miss finds the first asset with that name in the collection. It loads that asset through the
 * content manager and caches the result, so each name is loaded at most once per collection.
 */
using Bismuth.Framework.Assets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bismuth.Framework.Content
{
    public class LazyContentCollection : IContentCollection
    {
        private IContentManager _contentManager;
        private AssetCollection _assets;
        /// <summary>
        /// Cache keys ignore case.
        /// </summary>
        private Dictionary<string, object> _loadedAssets = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public LazyContentCollection(IContentManager contentManager, AssetCollection assets)
        {
            _contentManager = contentManager;
            _assets = assets;
        }

        public object this[string name]
        {
            get
            {
                object value;
                if (!_loadedAssets.TryGetValue(name, out value))
                {
                    var asset = _assets.FirstOrDefault(a => a.Name == name);

                    if (asset == null)
                    {
                        throw new Exception("Asset not found!");
                    }

                    // If Load throws, nothing is cached, so the next request for the same name
                    // tries again.
                    value = asset.Load(_contentManager);
                    _loadedAssets.Add(name, value);
                }

                return value;
            }
        }
    }
}
