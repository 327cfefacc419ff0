using Autodesk.Revit.DB;

namespace DalsaNo.ElementExtentions.StorageClasses
{
    /// <summary>
    /// One pair of InsertedElementData: the element an insert belongs to and the inserted element.
    /// </summary>
    public class InsertedElementDataItem
    {
        public Element RelatedElement;
        public Element InsertedElement;
    }
}
