using System.Collections;

namespace DalsaNo.Utilities
{
    public static class CollectionUtils
    {
        /// <summary>
        /// An extension call does not dereference its target, so a null list returns true instead
        /// of throwing.
        /// </summary>
        public static bool IsNullOrEmptyIList(this IList list) => list == null || list.Count == 0;
    }
}
