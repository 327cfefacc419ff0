/*
 * Checks parameter access through ParamInfo and ParamInfoCustom, the filters built for each
 * parameter, the criteria comparers, an element provider and the equality comparers. Elements are
 * added to one static document that every test shares, so elements from earlier tests stay in it.
 * Width is stored in feet and shown in millimetres through MmConverter at 304.8 mm per foot: 1.0
 * ft reads as 304.8 mm and 609.6 mm writes as 2.0 ft.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using DalsaNo.BimCore.Comparers;
using DalsaNo.BimCore.Enums;
using DalsaNo.BimCore.Filtering;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.Common.Filtering.Implementations.CriteriaComparers;
using DalsaNo.Common.Filtering.Implementations.FiltersBy;
using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.Common.ValueChecking.Implementations;
using DalsaNo.Common.ValueConverter.Interfaces;
using DalsaNo.Common.ValueProviders.Implementations.ElementValues;
using DalsaNo.Common.ValueProviders.Implementations.ParameterValues;
using DalsaNo.Common.ValueProviders.Implementations.ParameterValues.String;
using Xunit;

namespace DalsaNo.Tests
{
    public class CoreTests
    {
        /// <summary>Feet in the API, millimetres shown: what a length parameter's converters do.</summary>
        private class MmConverter : IValueConverter<object, object>
        {
            private readonly bool _toApi;
            public MmConverter(bool toApi) { _toApi = toApi; }

            /// <summary>
            /// To the API: "609.6 mm" parses as 609.6 and divides to 2.0 ft. From the API: 1.0 ft
            /// becomes 304.8, rounded to six places, with " mm" added only when appendUnitSymbol is
            /// true.
            /// </summary>
            public object Convert(object value, bool appendUnitSymbol = true) => _toApi
                ? double.Parse(value.ToString().Replace("mm", ""), CultureInfo.InvariantCulture) / 304.8
                : Math.Round((double)value * 304.8, 6).ToString(CultureInfo.InvariantCulture) + (appendUnitSymbol ? " mm" : "");
        }

        private static readonly Document Doc = new Document();

        /// <summary>
        /// Adds a named element, with Width as a double and Material as an element id only when
        /// each is given; leaving them out gives the missing-parameter cases.
        /// </summary>
        private static Element NewElement(string name, double? width = null, ElementId material = null)
        {
            var e = Doc.AddElement(new Element { Name = name });
            if (width != null)
                e.AddParameter("Width", StorageType.Double, width);
            if (material != null)
                e.AddParameter("Material", StorageType.ElementId, material);
            return e;
        }

        /// <summary>
        /// Reads Width through a parameter provider, with Type as the default source and the
        /// millimetre converters both ways.
        /// </summary>
        private static ParamInfo Width(ParameterSource source = ParameterSource.Type) =>
            new ParamInfo(new ParameterValueProvider(new ParameterProvider("Width")))
            {
                Uid = "width", Name = "Width", Source = source, ParamStorageType = StorageType.Double,
                ValueConverterFromApi = new MmConverter(false), ValueConverterToApi = new MmConverter(true),
            };

        [Fact]
        public void ParamInfoReadsAndWritesValuesRawAndThroughItsConverters()
        {
            var e = NewElement("W1", 1.0);
            var pi = Width();
            IBimElement be = new ElementAndDocInstance { E = e };

            // The one-argument indexer gives the raw value, the false flag gives the converted
            // text, and a second false drops the unit.
            Assert.Equal(1.0, pi[e]);
            Assert.Equal("304.8 mm", pi[e, false]);
            Assert.Equal("304.8", pi[be, false, false]);

            // Written text goes through the to-API converter, so 609.6 mm is stored as 2.0 ft;
            // writing through the element's indexer stores 3.0 as it is.
            pi[e, false] = "609.6 mm";
            Assert.Equal(2.0, e.LookupParameter("Width").AsDouble(), 9);
            be[pi] = 3.0;
            Assert.Equal(3.0, pi[be]);

            // The name shows the source after a colon for Type, a star for a calculated type, and
            // nothing when the source is not defined.
            Assert.Equal("Width : Type", pi.NameSource);
            Assert.Equal("Width*", Width(ParameterSource.CalculatedType).NameSource);
            Assert.Equal("Width", Width(ParameterSource.NotDefined).NameSource);
        }

        [Fact]
        public void ParamInfoWithoutProviderOrParameterGivesNullAndRefusesBadWrites()
        {
            var e = NewElement("W2");
            // Without a provider, reading gives null and a write is ignored without an error; the
            // group falls back to Other.
            var noProvider = new ParamInfo("g", "Width");
            Assert.Null(noProvider[e, false]);
            noProvider[e] = 1.0;
            Assert.Equal("Other", noProvider.Group);

            var pi = Width();
            // With a provider but no Width parameter the read is null, the info is not valid for
            // the element, and a write throws.
            Assert.Null(pi[e]);
            Assert.False(pi.IsValidForElement(new ElementAndDocInstance { E = e }));
            Assert.Throws<InvalidOperationException>(() => pi[e] = 1.0);

            var w = NewElement("W3", 1.0);
            // A read-only parameter also refuses the write; assigning it to P takes its group,
            // Dimensions, from the definition's group type id.
            w.LookupParameter("Width").IsReadOnly = true;
            w.LookupParameter("Width").Definition.GroupTypeId = new ForgeTypeId("autodesk.parameter.group:dimensions-1.0.0");
            Assert.Throws<InvalidOperationException>(() => pi[w] = 2.0);
            pi.P = w.LookupParameter("Width");
            Assert.Equal("Dimensions", pi.Group);
        }

        [Fact]
        public void ParamInfoCustomUsesTheActualInfoOrElseItsOwnPropertyAccess()
        {
            var e = NewElement("W4", 1.0);
            var be = new ElementAndDocInstance { E = e };
            object stored = null;
            var custom = new ParamInfoCustom
            {
                Uid = "custom", Name = "Breite", Source = ParameterSource.CalculatedType,
                AlternativeNames = new List<string> { "Width" },
                PropertyValueProvider = x => "from property",
                PropertyValueSetter = (x, v) => stored = v,
            };
            // Before an actual info is set, the name carries the star of its calculated source and
            // reads go to PropertyValueProvider.
            Assert.Equal("Breite*", custom.NameSource);
            Assert.Equal("from property", custom[be]);
            // Equality matches another info through an alternative name with the Type source, but
            // not with the Instance source.
            Assert.True(custom.Equals(new ParamInfo("other", "Width", ParameterSource.Type)));
            Assert.False(custom.Equals(new ParamInfo("other", "Width", ParameterSource.Instance)));

            // Once Width is the actual info, name and reads come from it; writing 609.6 converts
            // it to 2.0 ft, stores it in the parameter and passes the converted value to
            // PropertyValueSetter.
            custom.SetActualParamInfo(Width());
            Assert.Equal("Width : Type", custom.NameSource);
            Assert.Equal("304.8", custom[be, false, false]);
            custom[be, false] = "609.6";
            Assert.Equal(2.0, e.LookupParameter("Width").AsDouble(), 9);
            Assert.Equal(2.0, (double)stored, 9);
        }

        [Fact]
        public void AvailableFiltersStartWithTheEmptyOneAndOfferTheCriteriaOfEachParameter()
        {
            // With no parameters the list holds only the empty filter.
            Assert.IsType<EmptyFilterBy<Element, Parameter>>(new AvailableFiltersByParamInfoProvider(null).Provide(null).Single());

            // Builds an info for a named parameter; bip defaults to -1 and spec to an empty type
            // id.
            ParamInfo Info(string name, StorageType storage, int bip = -1, ForgeTypeId spec = null) =>
                new ParamInfo(new ParameterValueProvider(new ParameterProvider(name))) { Uid = name, Name = name, ParamStorageType = storage, BiP = (BuiltInParameter)bip, Type = spec ?? new ForgeTypeId() };
            var filters = new AvailableFiltersByParamInfoProvider(null).Provide(new[]
            {
                Info("Comments", StorageType.String), Width(), Info("Visible", StorageType.Integer, spec: SpecTypeId.Boolean.YesNo),
                Info("Material", StorageType.ElementId), Info("Function", StorageType.Integer, -1001006), Info("Count", StorageType.String, -1002100),
            }).ToList();

            // The empty filter comes first, then one filter per parameter in input order, named by
            // its NameSource.
            Assert.IsType<EmptyFilterBy<Element, Parameter>>(filters[0]);
            var byName = filters.Skip(1).Cast<ElementFilterBy<Element, Parameter>>().ToList();
            Assert.Equal(new[] { "Comments", "Width : Type", "Visible", "Material", "Function", "Count" }, byName.Select(f => f.Name));
            // Index 2 of each criteria list is Contains for text and > for numbers; the Yes/No
            // spec gives only Yes and No.
            Assert.Equal("Contains", byName[0].Criterias[2].Name);
            Assert.Equal(">", byName[1].Criterias[2].Name);
            Assert.IsType<MmConverter>(byName[1].CriteriaValueConverterToApi);
            Assert.Equal(new[] { "Yes", "No" }, byName[2].Criterias.Select(c => c.Name));
            // The element-id parameter and the integer parameter with built-in value -1001006 are
            // read as text, so Material is offered Contains; the string parameter with -1002100
            // gets numeric criteria and an integer checker.
            Assert.All(new[] { byName[3], byName[4] }, f => Assert.IsType<StringAsValueProviders>(f.ValueProvider));
            Assert.Equal("Contains", byName[3].Criterias[2].Name);
            Assert.Equal(">", byName[5].Criterias[2].Name);
            Assert.IsType<IntegerValueChecker>(byName[5].CriteriaValueChecker);

            // Chosen criteria select elements: width in shown units, material by its name.
            var oak = Doc.AddElement(new Element { Name = "Oak wood" });
            var steel = Doc.AddElement(new Element { Name = "Steel" });
            var a = NewElement("A", 1.0, oak.Id);
            var b = NewElement("B", 3.0, steel.Id);
            // Width > 609.6 mm compares against 2.0 ft, so A at 1.0 fails and B at 3.0 passes;
            // Contains WOOD matches the material's name without regard to case, so only A, with
            // Oak wood, passes.
            byName[1].CriteriaComparer = byName[1].Criterias[2];
            byName[1].Criteria = "609.6 mm";
            byName[3].CriteriaComparer = byName[3].Criterias[2];
            byName[3].Criteria = "WOOD";
            Assert.Equal(new[] { false, true }, new[] { a, b }.Select(byName[1].Belongs));
            Assert.Equal(new[] { true, false }, new[] { a, b }.Select(byName[3].Belongs));
        }

        [Fact]
        public void ElementFiltersSelectByParameterValueAndByMissingParameter()
        {
            var elements = new IBimElement[] { new ElementAndDocInstance { E = NewElement("1", 1.0) }, new ElementAndDocInstance { E = NewElement("2", 2.0) }, new ElementAndDocInstance { E = NewElement("3") } };
            // The criteria 609.6 goes through the converter to 2.0 ft; only the second element,
            // with width 2.0, belongs, and the third, with no Width, does not.
            var valueFilter = new ParameterValueIBimElemFilter
            {
                ValueProvider = Width().ParameterProvider,
                CriteriaComparer = CriteriaProvider<Element, Parameter>.GetAllDoubleCriteriaComparers()[3],
                CriteriaValueConverterToApi = new MmConverter(true),
                Criteria = "609.6",
            };
            Assert.Equal(new[] { false, true, false }, elements.Select(valueFilter.Belongs));

            // This filter keeps only the element without a Width parameter.
            var nullFilter = new NullParameterIBimElemFilter(new ParameterProvider("Width"));
            Assert.Equal(new[] { false, false, true }, elements.Select(nullFilter.Belongs));

            // Without a comparer every element belongs.
            valueFilter.CriteriaComparer = null;
            Assert.All(elements, e => Assert.True(valueFilter.Belongs(e)));
        }

        [Fact]
        public void CriteriaCompareTextWithoutCaseNumbersWithToleranceAndRejectWhatTheyCannotRead()
        {
            var e = NewElement("C");
            bool Meets(List<ICriteriaComparer<Element, Parameter, object>> list, string name, object value, object criteria) =>
                list.Single(c => c.Name == name).MeetsCriteria(e, new FixedValue(value), criteria);
            var text = CriteriaProvider<Element, Parameter>.GetAllStringCriteriaComparers();
            var numbers = CriteriaProvider<Element, Parameter>.GetAllDoubleCriteriaComparers();
            var yesNo = CriteriaProvider<Element, Parameter>.GetAllYesNoCriterias();

            // Text criteria ignore case, and a null value counts as not containing the text.
            Assert.True(Meets(text, "Begins with", "Oak wood", "oak"));
            Assert.True(Meets(text, "Does not contain", null, "x"));
            // Numbers compare with a tolerance, so 0.1 + 0.2 equals 0.3 even though the doubles
            // differ; a value that is text or null meets neither > nor <.
            Assert.True(Meets(numbers, "=", 0.1 + 0.2, 0.3));
            Assert.False(Meets(numbers, "<>", 0.1 + 0.2, 0.3));
            Assert.False(Meets(numbers, ">", "abc", 1.0));
            Assert.False(Meets(numbers, "<", null, 1.0));
            // Yes/No criteria read 0 as No, and a null value is not Yes.
            Assert.True(Meets(yesNo, "No", 0, null));
            Assert.False(Meets(yesNo, "Yes", null, null));
        }

        /// <summary>
        /// Returns the same value for any element and ignores writes, so comparers can be fed raw
        /// values.
        /// </summary>
        private class FixedValue : DalsaNo.Common.ValueProviders.Interfaces.IValueGeterAndSetter<Element, Parameter, object>
        {
            private readonly object _value;
            public FixedValue(object value) { _value = value; }
            public DalsaNo.Common.ValueProviders.Interfaces.IValueProvider<Element, Parameter> ParameterProvider { get; set; }
            public object Provide(Element element) => _value;
            public void SetValue(Element element, object value) { }
        }

        [Fact]
        public void ElementsProviderOfTypeGivesTheDocumentsElementsOfThatClass()
        {
            var doc = new Document();
            var instance = doc.AddElement(new FamilyInstance());
            doc.AddElement(new Element());
            // Only elements of the given class or a class derived from it come back: the family
            // instance, not the plain element.
            Assert.Equal(new Element[] { instance }, new ElementsProviderOfType(typeof(Instance)).Provide(doc));
        }

        [Fact]
        public void ComparersMatchElementsByUidAndParamInfosByTheirUid()
        {
            var e = NewElement("U");
            var elements = new IBimElement[] { new ElementAndDocInstance { E = e }, new ElementAndDocInstance { E = e }, new ElementAndDocInstance { E = NewElement("V") } };
            // Two wrappers of one element count as one, giving two distinct elements; two nulls
            // are equal.
            Assert.Equal(2, elements.Distinct(new IBimElementComparer()).Count());
            Assert.True(new IBimElementComparer().Equals(null, null));

            var infos = new[] { new ParamInfo("a", "Width"), new ParamInfo("a", "Breite"), new ParamInfo("b", "Width") };
            // Infos are equal by Uid alone, and Distinct keeps the first of the two a entries, so
            // the names left are Width and Width.
            Assert.Equal(new[] { "Width", "Width" }, infos.Distinct(new ParamInfoComaparer()).Select(p => p.Name));
        }
    }
}
