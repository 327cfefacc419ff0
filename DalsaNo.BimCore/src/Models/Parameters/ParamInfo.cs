/*
 * Describes one Revit parameter: its identity (Uid), its display data (name, source, group,
 * storage type and unit ids) and the converters and checker attached to it. Reading and writing
 * values is delegated to ParameterProvider, optionally passing through converters between the raw
 * API form and a display form. Group, BiPgId and IsShared are read from the sample Parameter P and
 * fall back to defaults when P is missing or the Revit call throws. Equality and hashing use only
 * Uid.
 */
using System;
using System.Collections.Generic;
using DalsaNo.BimCore.Enums;
using DalsaNo.BimCore.Enumerations;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.Common.Filtering.Implementations.CriteriaComparers;
using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.Common.ValueChecking.Implementations;
using DalsaNo.Common.ValueChecking.Interfaces;
using DalsaNo.Common.ValueConverter.Implementations;
using DalsaNo.Common.ValueConverter.Interfaces;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.ElementUtils;
using Autodesk.Revit.DB;

namespace DalsaNo.BimCore.Models.Parameters
{
    public class ParamInfo : IEquatable<IParamInfo>, IParamInfo
    {
        #region Construction

        public ParamInfo()
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor, so Uid and Name are set first and Source last.
        /// </summary>
        public ParamInfo(string guid, string name, ParameterSource source) : this(guid, name)
            => Source = source;

        public ParamInfo(string guid, string name) =>
            (Uid, Name) = (guid, name);

        public ParamInfo(IValueGeterAndSetter<Element, Parameter, object> parameterProvider) =>
            ParameterProvider = parameterProvider;

        #endregion

        #region Common Properies

        #region StorageType

        public StorageType ParamStorageType { get; set; } = StorageType.String;

        #endregion

        #region DisplayGroup

        public DisplayGroupType DisplayGroup { get; set; } = DisplayGroupType.Column;

        #endregion

        #region BuiltInParameter

        public BuiltInParameter BiP { get; set; } = BuiltInParameter.INVALID;

        #endregion
        #region ForgeTypeIds

        public ForgeTypeId Type { get; set; } = new ForgeTypeId();
        public ForgeTypeId UT { get; set; } = new ForgeTypeId();
        public ForgeTypeId DUT { get; set; } = new ForgeTypeId();
        #endregion

        #region ValueChecker
        public IValueCheckForObject ValueChecker { get; set; } = new EmptyValueChecker();
        #endregion

        #region Value Converters
        public IValueConverter<object, object> ValueConverterToApi { get; set; } = new EmptyValueConverter();

        public IValueConverter<object, object> ValueConverterFromApi { get; set; } = new EmptyValueConverter();
        #endregion

        #region Criteria Comparer
        public ICriteriaComparer<Element, Parameter, object> CriteriaComparer { get; set; } = new EmptyCriteriaComparer<Element, Parameter>();
        #endregion
        #region Predefined

        #region Parameter

        public Parameter P { get; set; }

        #endregion
        #region Name
        public string Name { get; set; }
        /// <summary>
        /// Examples with Name "Width": a NotDefined source gives "Width", and a null Name gives "".
        /// A custom source gives "Width*". Any other source gives "Width : " followed by the
        /// source's description.
        /// </summary>
        public string NameSource =>
            Source == ParameterSource.NotDefined
                ? Name ?? ""
                : Source.IsCustom()
                    ? Name + "*"
                    : $"{Name} : {SourceName}";
        #endregion

        #region Source

        public ParameterSource Source { get; set; }
        public string SourceName => Source.GetDescription();
        #endregion

        #region Uid

        public string Uid { get; set; }

        #endregion
        #region ValueType
        public ParameterValueType ValueType { get; set; }
        #endregion
        #endregion
        #region ParameterProvider

        public IValueGeterAndSetter<Element, Parameter, object> ParameterProvider { get; set; }

        #endregion
        #region UnderlingElementParameterProvider

        public IValueGeterAndSetter<Element, Parameter, object>
            UnderlingElementParameterProvider { get; set; }

        #endregion
        #region IValueProvider implementation

        /// <summary>
        /// With apiValue true, the getter returns the provider's raw value. With apiValue false, it
        /// passes that value through ValueConverterFromApi, with appendUnitSymbol. A null
        /// ParameterProvider yields null on read and drops the write.
        /// </summary>
        public object this[Element e, bool apiValue = true, bool appendUnitSymbol = true]
        {
            get
            {
                var v = ParameterProvider?.Provide(e);
                return apiValue || ValueConverterFromApi == null
                    ? v
                    : ValueConverterFromApi.Convert(v, appendUnitSymbol);
            }
            // With apiValue false, a display value is converted back to API form before SetValue,
            // so callers pass values in the same form they read them.
            set
            {
                if (apiValue || ValueConverterToApi == null)
                    ParameterProvider?.SetValue(e, value);
                else
                    ParameterProvider?.SetValue(e, ValueConverterToApi.Convert(value));
            }
        }
        
        /// <summary>
        /// Forwards to the Element indexer through e.E, so e must not be null.
        /// </summary>
        public object this[IBimElement e, bool apiValue = true,
                bool appendUnitSymbol = true]
        {
            get => this[e.E, apiValue, appendUnitSymbol];
            set => this[e.E, apiValue, appendUnitSymbol] = value;
        }

        #endregion
        #region Group

        /// <summary>
        /// Gives the label of the group that P's definition belongs to. It gives "Other" when P is
        /// null or the lookup throws.
        /// </summary>
        public string Group
        {
            get
            {
                try
                {
                    if (P != null)
                        return LabelUtils.GetLabelForGroup(ParameterUtilsAc.GetParameterGroupForgeId(P.Definition));
                }
                catch { /* ignored */ }

                return "Other";
            }
        }

        /// <summary>
        /// Unlike Group and BiPgId, this has no null check or catch, so P must be set before it is
        /// read.
        /// </summary>
        public ForgeTypeId BiPG => ParameterUtilsAc.GetParameterGroupForgeId(P.Definition);

        /// <summary>
        /// Gives the group id as text, or "" when P is null or the lookup throws.
        /// </summary>
        public string BiPgId
        {
            get
            {
                try
                {
                    if (P != null)
                        return ParameterUtilsAc.GetParameterGroupForgeId(P.Definition).ToString();
                }
                catch { /* ignored */ }

                return "";
            }
        }
        #endregion
        #region IsShared
        /// <summary>
        /// Gives false both when P is null and when the Revit call throws.
        /// </summary>
        public bool IsShared
        {
            get
            {
                try
                {
                    if (P != null)
                        return P.IsShared;
                }
                catch { /* ignored */ }

                return false;
            }
        }
        #endregion

        #region IsReadOnly

        public bool IsReadOnly { get; set; }

        #endregion
        #endregion
        #region Overrides of Object

        public override string ToString() => NameSource;

        #region Equality members
        public override bool Equals(object obj) => Equals(obj as IParamInfo);

        /// <summary>
        /// Only Uid counts, so two infos with the same Uid but different names or sources are
        /// equal.
        /// </summary>
        public bool Equals(IParamInfo other) => other != null && Uid == other.Uid;

        /// <summary>
        /// Matches Equals by hashing Uid alone. Uid must be set before the object is hashed, for
        /// example as a dictionary key.
        /// </summary>
        public override int GetHashCode() => Uid.GetHashCode();
        #endregion

        #endregion
        #region Implementation of IParamInfoFilter

        /// <summary>
        /// True only when the provider's inner ParameterProvider finds a parameter on the element.
        /// A null bimElement passes a null element to Provide.
        /// </summary>
        public bool IsValidForElement(IBimElement bimElement)
        {
            return ParameterProvider?.ParameterProvider?.Provide(bimElement?.E) != null;
        }

        #endregion

    }
}
