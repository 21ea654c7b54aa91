using System.Collections.Generic;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>Copies lists, so the copy can change without touching the source.</summary>
    public static class ListCloner<T>
    {
        /// <summary>A new list with the same items; null for a null list.</summary>
        public static List<T> Clone(List<T> source)
        {
            return source == null ? null : new List<T>(source);
        }
    }
}
