/*
 * Describes a parameter defined in code that can later be bound to a real IParamInfo through
 * SetActualParamInfo. Once bound, most getters read from the wrapped info, and every setter writes
 * both the local field and the wrapped info. Before binding, the local fields serve. Values on an
 * IBimElement are read first through the parameter provider and then, if that gives null, through
 * the PropertyValueProvider delegate. Equality is looser than ParamInfo's: it matches on Uid, then
 * on alternative names, then through the wrapped info, then through the other custom info's own
 * rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using Autodesk.Revit.DB;

namespace DalsaNo.BimCore.Models.Parameters
{
    public class ParamInfoCustom : IParamInfoCustom
    {
        #region Construction
        #endregion
        /// <summary>
        /// Null until SetActualParamInfo is called. While set, it takes priority in the getters.
        /// </summary>
        private IParamInfo _paramInfo;
        /// <summary>
        /// Set on this object while it asks another ParamInfoCustom to compare back. This stops two
        /// custom infos from calling each other's Equals without end.
        /// </summary>
        private bool _isComparing;
        #region Name
        private string _name;

        /// <summary>
        /// When bound, the wrapped Name is read unless it is null. A name set before binding stays
        /// only in _name and is not copied into the wrapped info.
        /// </summary>
        public string Name
        {
            get => _paramInfo?.Name ?? _name;
            set
            {
                _name = value;
                if (_paramInfo != null)
                    _paramInfo.Name = value;
            }
        }
        #endregion

        #region AlternativeNames

        /// <summary>
        /// Extra names that count as a match for other.Name in Equals, provided the sources agree.
        /// Null means none.
        /// </summary>
        public List<string> AlternativeNames { get; set; }

        #region Equality members
        public override bool Equals(object obj) => Equals(obj as IParamInfo);

        /// <summary>
        /// Example: this has Uid "a" and AlternativeNames ["Width"], and other has Uid "b", the
        /// same Source and Name "Width", so the result is true. With sources that neither match nor
        /// correspond, only an equal Uid makes the two equal.
        /// </summary>
        public bool Equals(IParamInfo other)
        {
            if (other == null) return false;
            var result = Uid == other?.Uid;
            if (result) return result;
            if (Source == other.Source ||
                    Source.CorrespondsToElementSource(other.Source))
            {
                result = AlternativeNames?.Any(x => x == other.Name) == true;
                if (result) return result;
                // Without a wrapped info, the wrapped check and the reverse check below are both
                // skipped.
                if (_paramInfo == null) return result;
                result = _paramInfo.Equals(other);
                if (result) return result;
                // The flag is set on this object, so when the other side reaches this step it sees
                // this._isComparing true and returns its own result instead of calling back. The
                // finally block clears the flag even if Equals throws.
                if (other is ParamInfoCustom opi && !opi._isComparing)
                {
                    _isComparing = true;
                    try
                    {
                        result = opi.Equals(this);
                    }
                    finally
                    {
                        _isComparing = false;
                    }
                }
            }
            return result;
        }

        #endregion
        #endregion


        #region IParamInfoCustom implementation

        #region PropertyValueProvider
        /// <summary>
        /// A fallback reader, used by the IBimElement indexer when the parameter gives null and by
        /// IsValidForElement.
        /// </summary>
        public Func<IBimElement, object> PropertyValueProvider { get; set; }
        #endregion
        #region PropertyValueSetter
        /// <summary>
        /// Called on every write through the IBimElement indexer, after the parameter has been
        /// written.
        /// </summary>
        public Action<IBimElement, object> PropertyValueSetter { get; set; }

        #endregion
        #region Overrides of Object

        /// <summary>
        /// Gives 0 when Uid is null, so an unset Uid does not throw here.
        /// </summary>
        public override int GetHashCode() => Uid?.GetHashCode() ?? 0;

        #endregion

        #endregion
        #region Common Properties
        #region Pure Parameter
        #region P
        private Parameter _p;
        public Parameter P
        {
            get => _paramInfo?.P ?? _p;

            set
            {
                _p = value;
                if (_paramInfo != null)
                    _paramInfo.P = value;
            }
        }
        #endregion

        #endregion
        #region Other
        #region NameSource
        /// <summary>
        /// When unbound, applies the same formatting as ParamInfo.NameSource to the local Name and
        /// Source.
        /// </summary>
        public string NameSource
        {
            get
            {
                if (_paramInfo != null)
                    return _paramInfo.NameSource;
                return Source == ParameterSource.NotDefined
                    ? Name ?? ""
                    : Source.IsCustom()
                        ? Name + "*"
                        : $"{Name} : {SourceName}";
            }
        }
        #endregion
        #region SourceName
        public string SourceName
        {
            get
            {
                if (_paramInfo != null)
                    return _paramInfo.SourceName;
                return Source.GetDescription();
            }
        }
        #endregion
        #region Uid
        /// <summary>
        /// When bound, the wrapped Uid is used unless it is null. Equals and GetHashCode both rely
        /// on it.
        /// </summary>
        private string _uid;
        public string Uid
        {
            get => _paramInfo?.Uid ?? _uid;
            set
            {
                _uid = value;
                if (_paramInfo != null)
                    _paramInfo.Uid = value;
            }
        }
        #endregion
        #region ParamStorageType
        private StorageType _paramStorageType;
        /// <summary>
        /// For value-type properties like this one, the wrapped value wins whenever an info is
        /// bound, even when it is the enum default. The local field is read only while unbound. The
        /// same holds for ValueType, DisplayGroup, Source, BiP, IsShared and IsReadOnly.
        /// </summary>
        public StorageType ParamStorageType
        {
            get => _paramInfo?.ParamStorageType ?? _paramStorageType;
            set
            {
                _paramStorageType = value;
                if (_paramInfo != null)
                    _paramInfo.ParamStorageType = value;
            }
        }
        #endregion
        #region ValueType
        private ParameterValueType _valueType;
        public ParameterValueType ValueType
        {
            get => _paramInfo?.ValueType ?? _valueType;
            set
            {
                _valueType = value;
                if (_paramInfo != null)
                    _paramInfo.ValueType = value;
            }
        }
        #endregion
        #region DisplayGroup
        private DisplayGroupType _displayGroup;
        public DisplayGroupType DisplayGroup
        {
            get => _paramInfo?.DisplayGroup ?? _displayGroup;
            set
            {
                _displayGroup = value;
                if (_paramInfo != null)
                    _paramInfo.DisplayGroup = value;
            }
        }
        #endregion
        #region Source
        private ParameterSource _source;
        public ParameterSource Source
        {
            get => _paramInfo?.Source ?? _source;
            set
            {
                _source = value;
                if (_paramInfo != null)
                    _paramInfo.Source = value;
            }
        }
        #endregion

        #region BiP

        private BuiltInParameter _biP;
        public BuiltInParameter BiP
        {
            get => _paramInfo?.BiP ?? _biP;
            set
            {
                _biP = value;
                if (_paramInfo != null)
                    _paramInfo.BiP = value;
            }
        }

        #endregion
        #region ForgeTypeIds
        #region Type
        private ForgeTypeId _type;
        public ForgeTypeId Type
        {
            get => _paramInfo?.Type ?? _type;
            set
            {
                _type = value;
                if (_paramInfo != null)
                    _paramInfo.Type = value;
            }
        }
        #endregion
        #region UT
        private ForgeTypeId _ut;
        public ForgeTypeId UT
        {
            get => _paramInfo?.UT ?? _ut;
            set
            {
                _ut = value;
                if (_paramInfo != null)
                    _paramInfo.UT = value;
            }
        }
        #endregion
        #region DUT
        private ForgeTypeId _dut;
        public ForgeTypeId DUT
        {
            get => _paramInfo?.DUT ?? _dut;
            set
            {
                _dut = value;
                if (_paramInfo != null)
                    _paramInfo.DUT = value;
            }
        }
        #endregion
        #region BiPG
        private ForgeTypeId _biPg;

        /// <summary>
        /// Read-only. When bound it delegates to the wrapped BiPG, which needs that info's P to be
        /// set.
        /// </summary>
        public ForgeTypeId BiPG => _paramInfo?.BiPG ?? _biPg;
        #endregion
        #endregion

        #region ValueChecker
        private IValueCheckForObject _valueChecker = new EmptyValueChecker();
        public IValueCheckForObject ValueChecker
        {
            get
            {
                // The wrapped checker is used only when it passes IsNotNullOrEmpty. Otherwise the
                // local checker applies, even while a wrapped info exists. The same rule holds for
                // both converters and the comparer.
                if (_paramInfo?.ValueChecker.IsNotNullOrEmpty() == true)
                    return _paramInfo.ValueChecker;
                return _valueChecker;
            }
            set
            {
                _valueChecker = value;
                if (_paramInfo != null)
                    _paramInfo.ValueChecker = value;
            }
        }
        #endregion

        #region Value Converters

        #region ValueConverterToApi
        private IValueConverter<object, object> _valueConverterToApi = new EmptyValueConverter();
        public IValueConverter<object, object> ValueConverterToApi
        {
            get
            {
                if (_paramInfo?.ValueConverterToApi.IsNotNullOrEmpty() == true)
                    return _paramInfo.ValueConverterToApi;
                return _valueConverterToApi;
            }
            set
            {
                _valueConverterToApi = value;
                if (_paramInfo != null)
                    _paramInfo.ValueConverterToApi = value;
            }
        }
        #endregion
        #region ValueConverterFromApi
        private IValueConverter<object, object> _valueConverterFromApi = new EmptyValueConverter();
        public IValueConverter<object, object> ValueConverterFromApi
        {
            get
            {
                if (_paramInfo?.ValueConverterFromApi.IsNotNullOrEmpty() == true)
                    return _paramInfo.ValueConverterFromApi;
                return _valueConverterFromApi;
            }
            set
            {
                _valueConverterFromApi = value;
                if (_paramInfo != null)
                    _paramInfo.ValueConverterFromApi = value;
            }
        }
        #endregion

        #endregion

        #region Criteria Comparer
        private ICriteriaComparer<Element, Parameter, object> _criteriaComparer =
            new EmptyCriteriaComparer<Element, Parameter>();

        /// <summary>
        ///  Можно использовать для сравнения критерия и параметра.
        ///  Параметр приводится к типу object.
        /// </summary>
        public ICriteriaComparer<Element, Parameter, object> CriteriaComparer
        {
            get
            {
                if (_paramInfo?.CriteriaComparer.IsNotNullOrEmpty() == true)
                    return _paramInfo.CriteriaComparer;
                return _criteriaComparer;
            }
            set
            {
                _criteriaComparer = value;
                if (_paramInfo != null)
                    _paramInfo.CriteriaComparer = value;
            }
        }
        #endregion
        #region ParameterProvider
        private IValueGeterAndSetter<Element, Parameter, object> _parameterProvider;
        public IValueGeterAndSetter<Element, Parameter, object> ParameterProvider
        {
            // The wrapped provider is used when it is non-null. Otherwise the local one is used,
            // even while bound.
            get => _paramInfo?.ParameterProvider ?? _parameterProvider;
            set
            {
                _parameterProvider = value;
                if (_paramInfo != null)
                    _paramInfo.ParameterProvider = value;
            }
        }
        #endregion
        #region Group
        private string _group;
        /// <summary>
        /// When bound, this reports the wrapped info's Group, for example "Other" when that info
        /// has no P.
        /// </summary>
        public string Group => _paramInfo?.Group ?? _group;
        #endregion
        #region BiPgId
        private string _biPgId;
        public string BiPgId => _paramInfo?.BiPgId ?? _biPgId;
        #endregion
        #region IsShared
        private bool _isShared;
        public bool IsShared => _paramInfo?.IsShared ?? _isShared;
        #endregion
        #region IsReadOnly
        private bool _isReadOnly;
        public bool IsReadOnly
        {
            get => _paramInfo?.IsReadOnly ?? _isReadOnly;

            set
            {
                _isReadOnly = value;
                if (_paramInfo != null)
                    _paramInfo.IsReadOnly = value;
            }
        }
        #endregion
        #region string IValueProvider<Element,object>.this[Element element]
        /// <summary>
        /// When bound, only the wrapped info's provider is tried, with no fallback to the local
        /// one. A null element gives null. Unlike ParamInfo, a null value is returned unconverted.
        /// </summary>
        public object this[Element e, bool apiValue,
            bool appendUnitSymbol]
        {
            get
            {
                object value = null;
                if (_paramInfo != null && e != null)
                    value = _paramInfo.ParameterProvider?.Provide(e);
                else if (e != null && ParameterProvider != null)
                    value = ParameterProvider?.Provide(e);

                if (value != null && !apiValue && ValueConverterFromApi != null)
                    value = ValueConverterFromApi.Convert(value, appendUnitSymbol);
                return value;
            }
            // The value is converted first, then written through the wrapped provider if bound, or
            // else through the ParameterProvider property.
            set
            {
                var v = value;
                if (!apiValue && ValueConverterToApi != null)
                    v = ValueConverterToApi.Convert(value);
                if (_paramInfo != null)
                    _paramInfo.ParameterProvider?.SetValue(e, v);
                else if (ParameterProvider != null)
                    ParameterProvider?.SetValue(e, v);
            }
        }
        #endregion

        #region IBimElement indeccer

        /// <summary>
        /// <see cref="IParamInfo"/> ]
        /// </summary>
        public object this[IBimElement e, bool apiValue = true,
                bool appendUnitSymbol = true]
        {
            // The raw API value is read without a unit symbol and converted at most once below. If
            // the parameter gives null, PropertyValueProvider must be set. Example: the parameter
            // is missing, so PropertyValueProvider(e) is called, and with apiValue false its
            // result goes through ValueConverterFromApi with appendUnitSymbol.
            get
            {
                // В принципе, здесь достаточно получать параметр из элемента
                var v = this[e.E, true, false];
                // Если параметр не получен, то получаем из свойства, основанного на BimElement
                // Это может быть нелучшим решением, потому что свойство не обязательно
                // зависит от параметра. 
                v ??= PropertyValueProvider(e);
                return apiValue || ValueConverterFromApi == null
                    ? v
                    : ValueConverterFromApi.Convert(v, appendUnitSymbol);
            }
            // The parameter and PropertyValueSetter both get the converted API value, the form the
            // getter reads back. PropertyValueSetter must be set.
            set
            {
                var v = value;
                if (!apiValue && ValueConverterToApi != null)
                    v = ValueConverterToApi.Convert(value);
                // The parameter is written before PropertyValueSetter is called, so both receive
                // the same converted value.
                this[e.E, true, false] = v;
                PropertyValueSetter(e, v);
            }
        }
        #endregion
        #region IParamInfoFilter Implementation

        /// <summary>
        /// Tries three sources in order: the wrapped info, the local _parameterProvider field (not
        /// the ParameterProvider property), then PropertyValueProvider. The first non-null value
        /// wins. bimElement is dereferenced only when the local provider is set.
        /// </summary>
        public bool IsValidForElement(IBimElement bimElement)
        {
            if (_paramInfo?.IsValidForElement(bimElement) == true) return true;
            if (_parameterProvider?.ParameterProvider?.Provide(bimElement.E )!= null) return true;
            if (PropertyValueProvider?.Invoke(bimElement) is not null) return true;
            return false;
        }

        #endregion
        #region SetActualParamInfo

        /// <summary>
        /// Binding copies no local values into pi. Passing null unbinds, and the local fields,
        /// which hold the last values set through the setters, take over again.
        /// </summary>
        public void SetActualParamInfo(IParamInfo pi)
        {
            _paramInfo = pi;
        }
        #endregion
        #endregion
        #endregion
    }
}
