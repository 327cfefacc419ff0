/*
 * Checks small helpers one at a time: ConfigAppDomain's defaults and sub-product flags, line
 * equality, the inserted-element record, string hashing, failure preprocessing that rolls back,
 * and finding family instances by space and GroupID parameter. Each test builds its inputs in
 * memory and needs no files.
 */
using System;
using Autodesk.Revit.DB;
using DalsaNo.ElementExtentions.StorageClasses;
using Autodesk.Revit.DB.Mechanical;
using DalsaNo.Geometry;
using DalsaNo.Revit.Extentions.Forms;
using DalsaNo.Revit.Extentions.InsertElements.VirtualGrid;
using DalsaNo.Utilities.AppDomainUtils;
using Xunit;

namespace DalsaNo.Tests
{
    public class ConfigAppDomainTests
    {
        [Fact]
        public void UnsetKeysGiveTheirDefaults()
        {
            // A fresh Guid makes the key certain to be unset, since ConfigAppDomain values persist
            // across tests.
            Assert.Equal("fallback", ConfigAppDomain.GetValue("Tests.NeverSet." + Guid.NewGuid(), "fallback"));
            Assert.Equal("None", ConfigAppDomain.GetProductBrand());
            Assert.Equal("tools4revit", ConfigAppDomain.GetComponentName());

            // A blank language counts as unset, and the result is en rather than the passed
            // default de.
            ConfigAppDomain.SetDesiredLanguage("  ");
            Assert.Equal("en", ConfigAppDomain.GetDesiredLanguage("de"));
        }

        [Fact]
        public void SubProductChecksReadTheMainAndCltKeys()
        {
            // Both keys are set in each step because their values persist between steps:
            // DOCUMENTATION in the CLT key with the main key empty gives Smart Documentation only.
            ConfigAppDomain.SetValue("ApplicationData_SubProductD80", "");
            ConfigAppDomain.SetValue("ApplicationData_SubProductD80CLT", "DOCUMENTATION");
            Assert.True(ConfigAppDomain.IsSmartDocumentation());
            Assert.False(ConfigAppDomain.IsWoodFramingClt());

            ConfigAppDomain.SetValue("ApplicationData_SubProductD80CLT", "");
            // OAK in the main key with the CLT key empty gives wood framing CLT, and no longer
            // Smart Documentation.
            ConfigAppDomain.SetValue("ApplicationData_SubProductD80", "OAK");
            Assert.True(ConfigAppDomain.IsWoodFramingClt());
            Assert.True(ConfigAppDomain.IsWoodFramingCltOrSmartDocumentation());
            Assert.False(ConfigAppDomain.IsSmartDocumentation());
        }
    }

    public class GeometryAndStorageTests
    {
        [Fact]
        public void LineComparerMatchesLinesWithTheSameEndPointsInOrderOnly()
        {
            var comparer = new LineComparer();
            XYZ a = new XYZ(0, 0, 0), b = new XYZ(10, 5, 0);
            Line line = Line.CreateBound(a, b);

            Assert.True(comparer.Equals(line, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 5, 0))));
            Assert.Equal(comparer.GetHashCode(line), comparer.GetHashCode(Line.CreateBound(a, b)));
            // The same two points in reverse order count as a different line, so the comparer is
            // direction-sensitive.
            Assert.False(comparer.Equals(line, Line.CreateBound(b, a)));
            Assert.False(comparer.Equals(line, Line.CreateBound(a, new XYZ(10, 6, 0))));
        }

        [Fact]
        public void InsertedElementDataDeletesTheFirstPairOfTheInsertedUniqueId()
        {
            var doc = new Document();
            Element wall = doc.AddElement(new Element()), window = doc.AddElement(new Element()), door = doc.AddElement(new Element());
            var data = new InsertedElementData();
            data.AddItem(wall, window);
            data.AddItem(wall, door);
            // Setting Items to null and adding again shows that AddItem recreates the list,
            // leaving two pairs before the delete.
            data.Items = null;
            data.AddItem(wall, window);
            data.AddItem(wall, door);

            // Only the pair whose inserted element is window goes; the pair for door remains.
            data.Delete(window);

            var remaining = Assert.Single(data.Items);
            Assert.Same(door, remaining.InsertedElement);
        }

        [Fact]
        public void StringHashIsFnv1a()
        {
            // Null hashes to zero, while the empty string leaves the FNV-1a starting value
            // unchanged because no characters are folded in.
            Assert.Equal(0u, HashUtils.ComputeStringHash(null));
            Assert.Equal(2166136261u, HashUtils.ComputeStringHash(""));
            Assert.Equal(0xE40C292Cu, HashUtils.ComputeStringHash("a"));
            Assert.NotEqual(HashUtils.ComputeStringHash("ab"), HashUtils.ComputeStringHash("ba"));
        }
    }

    public class RevitExtentionsTests
    {
        [Fact]
        public void WarningSwallowerRollsBackUnresolvableFailuresAndTypesThatCannotBeMade()
        {
            var swallower = new CantReplaceWarningSwallower();
            var other = new FailureMessageAccessor(new FailureDefinitionId(Guid.NewGuid()));
            // A failure of an unrelated id lets the transaction continue.
            Assert.Equal(FailureProcessingResult.Continue, swallower.PreprocessFailures(new FailuresAccessor(new[] { other })));

            var cannotMakeType = new FailureMessageAccessor(BuiltInFailures.FamilyFailures.CannotMakeTypeCB);
            // Adding the cannot-make-type failure turns the same batch into a rollback.
            Assert.Equal(FailureProcessingResult.ProceedWithRollBack, swallower.PreprocessFailures(new FailuresAccessor(new[] { other, cannotMakeType })));

            // Once Default, DeleteElements and SkipElements have all been attempted, the unrelated
            // failure also leads to a rollback.
            other.AttemptedResolutions.AddRange(new[] { FailureResolutionType.Default, FailureResolutionType.DeleteElements, FailureResolutionType.SkipElements });
            Assert.Equal(FailureProcessingResult.ProceedWithRollBack, swallower.PreprocessFailures(new FailuresAccessor(new[] { other })));
        }

        [Fact]
        public void VirtualGridGroupHoldsTheSpacesInstancesOfTheGroupId()
        {
            var doc = new Document();
            Space space = doc.AddElement(new Space()), otherSpace = doc.AddElement(new Space());
            FamilyInstance Placed(Space s, string group)
            {
                var fi = doc.AddElement(new FamilyInstance { SpaceId = s.Id });
                fi.AddParameter("GroupID", StorageType.String, group);
                return fi;
            }
            var inGroup = Placed(space, "G1");
            Placed(space, "G2");
            Placed(otherSpace, "G1");

            // Of three instances, only the one in this space with group G1 is returned; the G2
            // instance in the same space and the G1 instance in the other space are excluded.
            Assert.Equal(new[] { inGroup }, new VirtualGridGroupingManager().GetGroupElementsVG(space, "G1"));
        }
    }
}
