// Stand-in for the host's API (Autodesk.Revit.UI): ribbon panels and their buttons. A panel records
// the items added to it, so a host example can list them. Images are kept in fields of type object,
// so these types also load where WPF is missing (Mono).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public enum ContextualHelpType { Url, ChmFile, ContextId }

    public class ContextualHelp
    {
        /// <summary>
        /// Both arguments are dropped, so no help is kept.
        /// </summary>
        public ContextualHelp(ContextualHelpType helpType, string helpPath)
        {
        }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }

        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        internal object ToolTipImageField;
        public ImageSource ToolTipImage { get => (ImageSource)ToolTipImageField; set => ToolTipImageField = value; }

        /// <summary>
        /// Does nothing in this stub, so the item keeps no help, unlike Revit, which attaches it to
        /// the item.
        /// </summary>
        public void SetContextualHelp(ContextualHelp help) { }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name)
        {
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        internal object ImageField;
        internal object LargeImageField;
        public ImageSource Image { get => (ImageSource)ImageField; set => ImageField = value; }
        public ImageSource LargeImage { get => (ImageSource)LargeImageField; set => LargeImageField = value; }
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData data)
        {
            Name = data.Name;
            ItemText = data.Text;
            LongDescription = data.LongDescription;
            _toolTipImage = data.ToolTipImageField;
        }

        private object _toolTipImage;

        public string Name { get; }
        public string ItemText { get; set; }
        public string LongDescription { get; set; }
        public ImageSource ToolTipImage { get => (ImageSource)_toolTipImage; set => _toolTipImage = value; }
        public bool Visible { get; set; } = true;
    }

    public class RibbonButton : RibbonItem
    {
        private object _image;
        private object _largeImage;

        internal RibbonButton(PushButtonData data) : base(data)
        {
            _image = data.ImageField;
            _largeImage = data.LargeImageField;
        }

        public ImageSource Image { get => (ImageSource)_image; set => _image = value; }
        public ImageSource LargeImage { get => (ImageSource)_largeImage; set => _largeImage = value; }
    }

    /// <summary>A button that runs the command class ClassName of the assembly AssemblyName.</summary>
    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
        }

        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();

        internal RibbonPanel(string tabName, string name)
        {
            TabName = tabName;
            Name = name;
        }

        public string Name { get; }
        public string TabName { get; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            // Items with a name already used on the panel are accepted here; Revit throws an
            // ArgumentException for a duplicate name.
            var item = itemData is PushButtonData push ? new PushButton(push) : new RibbonItem(itemData);
            _items.Add(item);
            return item;
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2) => new[] { item1, item2 }.Select(AddItem).ToList();

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3) =>
            new[] { item1, item2, item3 }.Select(AddItem).ToList();

        /// <summary>
        /// Records nothing, so GetItems shows no separator and the items are not split as they are
        /// on a Revit panel.
        /// </summary>
        public void AddSeparator() { }

        /// <summary>
        /// Records nothing, so every later item stays on the main panel instead of moving to a
        /// slide-out as in Revit.
        /// </summary>
        public void AddSlideOut() { }

        public IList<RibbonItem> GetItems() => _items.ToList();
    }
}
