namespace DalsaNo.CommonControls.UI.ReportViews
{
    /// <summary>One line of a report: the group it belongs to, the item and a message about it.</summary>
    public class SimpleReportItemViewModel
    {
        public SimpleReportItemViewModel(string group, string itemDescription, string message)
        {
            Group = group;
            ItemDescription = itemDescription;
            Message = message;
        }

        public string Group { get; }
        public string ItemDescription { get; }
        public string Message { get; }
    }
}
