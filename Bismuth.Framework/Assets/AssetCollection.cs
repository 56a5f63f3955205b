/*
 * A content file that holds several named assets. The content manager serves it as a
 * LazyContentCollection, which loads each asset by name on first use.
 */
using System.Collections.Generic;

using Bismuth.Framework.Content;

namespace Bismuth.Framework.Assets
{
    public class AssetCollection : List<IAsset>
    {
    }
}
