using System.Collections.Generic;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;

namespace DalsaNo.SmartBrowser.DAL.FamilyManagers
{
    /// <summary>
    /// Loads library families and types into the project, or opens their files.
    /// </summary>
    public interface IFamilyManager
    {
        void Load(oFamily family);
        void Load(IEnumerable<oFamily> families);
        void Load(LoadFamiliesArgs loadFamiliesArgs);
        void LoadFamiliesOrTypes(List<LoadTypesArgs> typesArgs);
        void LoadType(oFamily family, oType familyType);
        void LoadTypes(oFamily family, List<oType> types);
        void LoadTypes(List<LoadTypesArgs> typesArgs);
        void Open(oFamily family);
    }

    /// <summary>Families to load, and the type to place when there is one family.</summary>
    public class LoadFamiliesArgs
    {
        public List<oFamily> Families { get; set; } = new List<oFamily>();
        public oType Type { get; set; }
    }

    /// <summary>A family and the types of it to load.</summary>
    public class LoadTypesArgs
    {
        public LoadTypesArgs(oFamily family, List<oType> types)
        {
            Family = family;
            Types = types;
        }

        public oFamily Family { get; }
        public List<oType> Types { get; }
    }
}
