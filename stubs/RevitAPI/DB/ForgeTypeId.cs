// Stand-in for the host's API (Autodesk.Revit.DB): identifiers of specs, units and parameter groups,
// and group labels.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId() : this("") { }
        public ForgeTypeId(string typeId) { TypeId = typeId ?? ""; }

        public string TypeId { get; }

        public bool Equals(ForgeTypeId other) => other is not null && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
        public override string ToString() => TypeId;

        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public static class SpecTypeId
    {
        public static class Boolean
        {
            public static ForgeTypeId YesNo => new ForgeTypeId("autodesk.spec:spec.bool-1.0.0");
        }
    }

    public static class LabelUtils
    {
        /// <summary>The group's name from its id, e.g. "...group:dimensions-1.0.0" gives "Dimensions"; no group gives "Other".</summary>
        public static string GetLabelForGroup(ForgeTypeId groupTypeId)
        {
            var id = groupTypeId?.TypeId ?? "";
            // Builds the label from the id text itself, while Revit looks up the group's localized
            // display name.
            var name = id.Substring(id.IndexOf(':') + 1);
            name = name.Contains("-") ? name.Substring(0, name.LastIndexOf('-')) : name;
            return name.Length == 0 ? "Other" : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(name);
        }
    }
}
