// Stand-in for the host's API (Autodesk.Revit.DB): a parameter holds one value of its storage type.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class Definition
    {
        public Definition(string name) { Name = name; }
        public string Name { get; }
        public ParameterType ParameterType { get; internal set; }

        /// <summary>Stand-in only: the parameter group, none by default.</summary>
        public ForgeTypeId GroupTypeId { get; set; } = new ForgeTypeId();
        public ForgeTypeId GetGroupTypeId() => GroupTypeId;
    }

    public class InternalDefinition : Definition
    {
        public InternalDefinition(string name) : base(name) { }
        /// <summary>
        /// Always true in this stub, while Revit gives false for a parameter hidden from the user.
        /// </summary>
        public bool Visible => true;
    }

    public enum ParameterType { Invalid, Text, Integer, Number, Length, Material, YesNo, FamilyType }

    public class Parameter
    {
        private object _value;

        public Parameter(Element element, string name, StorageType storageType, object value = null,
            BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            Element = element;
            Definition = new Definition(name);
            StorageType = storageType;
            BuiltIn = builtIn;
            _value = value;
        }

        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public BuiltInParameter BuiltIn { get; }
        public bool IsReadOnly { get; set; }
        public bool IsShared => GUID != Guid.Empty;
        public Guid GUID { get; set; }

        internal object RawValue => _value;

        public string AsString() => StorageType == StorageType.String ? (string)_value : null;
        public int AsInteger() => StorageType == StorageType.Integer && _value != null ? Convert.ToInt32(_value) : 0;
        public double AsDouble() => StorageType == StorageType.Double && _value != null ? Convert.ToDouble(_value) : 0.0;
        public ElementId AsElementId() => StorageType == StorageType.ElementId ? (_value as ElementId ?? ElementId.InvalidElementId) : null;

        /// <summary>
        /// Gives the bare stored number in invariant format; Revit formats the value in the
        /// document's display units.
        /// </summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Integer: return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.Double: return AsDouble().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return Element?.Document?.GetElement(AsElementId())?.Name ?? AsElementId().ToString();
                default: return AsString();
            }
        }

        public bool Set(string value) => SetValue(StorageType.String, value);
        public bool Set(int value) => SetValue(StorageType.Integer, value);
        public bool Set(double value) => SetValue(StorageType.Double, value);
        public bool Set(ElementId value) => SetValue(StorageType.ElementId, value);

        private bool SetValue(StorageType type, object value)
        {
            // No open transaction is needed to set a value here, while Revit throws when the
            // document is not modifiable.
            if (IsReadOnly || type != StorageType)
                return false;
            _value = value;
            return true;
        }
    }
}
