// Stand-in for the NP.Utilities helpers of the dock library (not served): only what the app calls.
namespace NP.Utilities;

public static class CollectionUtils
{
    public static void AddAll<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        foreach (var item in items)
            collection.Add(item);
    }
}
