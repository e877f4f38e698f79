/*
 * A traversal callback over identifiable assets and a list of node modes.
 */
namespace Valrarel.Data
{
    public delegate bool IdentifiableAssetTraverseDelegate<T>(T asset) where T : IdentifiableAsset;

    public enum NodeMode
    {
        Cell,
        Recursive,
        Const,
        Indexed,
    }
}
