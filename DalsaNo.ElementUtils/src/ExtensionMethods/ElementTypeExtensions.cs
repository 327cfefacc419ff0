using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DalsaNo.ElementUtils.ExtensionMethods
{
    public static class ElementTypeExtensions
    {
        /// <summary>Asks the host to let the user place an instance of the type in the document.</summary>
        public static void PostRequestForElementTypePlacement(this ElementType elementType, UIDocument uiDocument) =>
            uiDocument.PostRequestForElementTypePlacement(elementType);
    }
}
