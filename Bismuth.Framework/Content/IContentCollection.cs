/*
 * Looks up loaded content by name, and the indexer returns it untyped.
 */
namespace Bismuth.Framework.Content
{
    public interface IContentCollection
    {
        object this[string name] { get; }
    }
}
