/*
 * Content loading contract: load a whole asset by name, or one keyed item inside it.
 */
namespace Bismuth.Framework.Content
{
    public interface IContentManager
    {
        T Load<T>(string assetName);
        T Load<T>(string assetName, string assetKey);
    }
}
