using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DalsaNo.ElementExtentions
{
    /// <summary>
    /// The host application and the documents the add-in works on: the active one first.
    /// </summary>
    public class DocumentContainer
    {
        public DocumentContainer(UIApplication uiApp)
        {
            UiApp = uiApp;
        }

        public UIApplication UiApp { get; }
        public UIDocument ActiveUiDocument => UiApp?.ActiveUIDocument;
        public Document Doc => ActiveUiDocument?.Document;

        public IEnumerable<DocumentInfo> AllDocumentsInfo
        {
            get
            {
                if (Doc != null)
                    yield return new DocumentInfo(Doc);
            }
        }
    }

    /// <summary>
    /// One document the add-in reads elements from.
    /// </summary>
    public class DocumentInfo
    {
        public DocumentInfo(Document doc)
        {
            Doc = doc;
        }

        public Document Doc { get; }
    }
}
