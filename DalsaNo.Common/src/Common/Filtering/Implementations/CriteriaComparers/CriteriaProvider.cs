/*
 * Each call builds new comparer lists. Every comparer is a CriteriaComparer whose function gets
 * the read value and the criteria value as objects, so Text and Number convert both values before
 * they compare.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DalsaNo.Common.Filtering.Interfaces;

namespace DalsaNo.Common.Filtering.Implementations.CriteriaComparers
{
    /// <summary>
    /// The comparers offered for text, number and yes/no values. Text is compared without regard to
    /// case, a missing text counts as empty; numbers are read in the invariant culture.
    /// </summary>
    public static class CriteriaProvider<TElement, TParameter>
    {
        /// <summary>
        /// This is an absolute tolerance for the number comparers. For example, 2.0 and
        /// 2.0000000001 differ by 1e-10, so "=" holds, "&gt;" does not, and "&gt;=" and "&lt;="
        /// both hold.
        /// </summary>
        private const double Tolerance = 1e-9;

        public static List<ICriteriaComparer<TElement, TParameter, object>> GetAllStringCriteriaComparers() => new List<ICriteriaComparer<TElement, TParameter, object>>
        {
            Text("Equals", (v, c) => string.Equals(v, c, StringComparison.OrdinalIgnoreCase)),
            Text("Does not equal", (v, c) => !string.Equals(v, c, StringComparison.OrdinalIgnoreCase)),
            Text("Contains", (v, c) => v.IndexOf(c, StringComparison.OrdinalIgnoreCase) >= 0),
            Text("Does not contain", (v, c) => v.IndexOf(c, StringComparison.OrdinalIgnoreCase) < 0),
            Text("Begins with", (v, c) => v.StartsWith(c, StringComparison.OrdinalIgnoreCase)),
            Text("Ends with", (v, c) => v.EndsWith(c, StringComparison.OrdinalIgnoreCase)),
        };

        public static List<ICriteriaComparer<TElement, TParameter, object>> GetAllDoubleCriteriaComparers() => new List<ICriteriaComparer<TElement, TParameter, object>>
        {
            Number("=", (v, c) => Math.Abs(v - c) <= Tolerance),
            Number("<>", (v, c) => Math.Abs(v - c) > Tolerance),
            Number(">", (v, c) => v > c + Tolerance),
            Number(">=", (v, c) => v >= c - Tolerance),
            Number("<", (v, c) => v < c - Tolerance),
            Number("<=", (v, c) => v <= c + Tolerance),
        };

        /// <summary>
        /// Yes/no values are stored as 1 and 0; the criteria value is not needed.
        /// </summary>
        public static List<ICriteriaComparer<TElement, TParameter, object>> GetAllYesNoCriterias() => new List<ICriteriaComparer<TElement, TParameter, object>>
        {
            new CriteriaComparer<TElement, TParameter>("Yes", (v, c) => v != null && Convert.ToInt32(v, CultureInfo.InvariantCulture) == 1),
            new CriteriaComparer<TElement, TParameter>("No", (v, c) => v != null && Convert.ToInt32(v, CultureInfo.InvariantCulture) == 0),
        };

        /// <summary>
        /// A null value or criteria becomes empty text. With an empty criteria, Contains, Begins
        /// with and Ends with hold for every value, and Equals holds only for an empty or missing
        /// value.
        /// </summary>
        private static ICriteriaComparer<TElement, TParameter, object> Text(string name, Func<string, string, bool> meets) =>
            new CriteriaComparer<TElement, TParameter>(name, (v, c) => meets(v?.ToString() ?? "", c?.ToString() ?? ""));

        private static ICriteriaComparer<TElement, TParameter, object> Number(string name, Func<double, double, bool> meets) =>
            new CriteriaComparer<TElement, TParameter>(name, (v, c) => v != null && c != null &&
                meets(Convert.ToDouble(v, CultureInfo.InvariantCulture), Convert.ToDouble(c, CultureInfo.InvariantCulture)));
    }
}
