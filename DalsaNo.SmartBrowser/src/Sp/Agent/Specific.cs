/*
 * Declares compile-time string constants for product name, vendor and version, plus a short
 * identifier in a separate namespace.
 */
using System;
using System.Runtime.CompilerServices;
using Ac.Products;
using Sp.Agent;
using Sp.Agent.Permutation205Cf;

namespace Sp.Agent
{
    internal static class SpProduct
    {
        /// <summary>
        /// These are const, so their values are inlined into callers at compile time, and changing
        /// them requires rebuilding those callers.
        /// </summary>
        public const string Name = "TOOLS 4 BIM";
        public const string Vendor = "Sample Vendor";
        public const string Version = "2022";
    }
}

namespace Sp.Agent.Permutation205Cf
{
    internal static class Identifiers
    {
        public const string ShortCode = "205cf";
    }
}
