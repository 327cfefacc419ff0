using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DalsaNo.Utilities.Comparers
{
    /// <summary>
    /// Natural order of the items' texts: runs of digits compare as numbers ("Level 2" before
    /// "Level 10"), the other runs as text in the invariant culture.
    /// </summary>
    public class AlphanumComparatorIvariantCultureInfo<T> : IComparer<T>
    {
        private static readonly Regex Runs = new Regex(@"\d+|\D+");

        public int Compare(T x, T y)
        {
            var a = Runs.Matches(x?.ToString() ?? "");
            var b = Runs.Matches(y?.ToString() ?? "");
            for (int i = 0; i < a.Count && i < b.Count; i++)
            {
                int result = char.IsDigit(a[i].Value[0]) && char.IsDigit(b[i].Value[0])
                    ? decimal.Parse(a[i].Value, CultureInfo.InvariantCulture).CompareTo(decimal.Parse(b[i].Value, CultureInfo.InvariantCulture))
                    : string.Compare(a[i].Value, b[i].Value, CultureInfo.InvariantCulture, CompareOptions.None);
                if (result != 0)
                    return result;
            }
            return a.Count.CompareTo(b.Count);
        }
    }
}
