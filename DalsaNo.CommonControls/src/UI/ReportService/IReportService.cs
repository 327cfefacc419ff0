/*
 * Declares showing an export report view from report item view models plus a dictionary of string
 * parameters.
 */
using System.Collections.Generic;
using DalsaNo.CommonControls.UI.ReportViews;

namespace DalsaNo.CommonControls.UI.ReportService
{
    public interface IReportService
    {
        void ShowExportReportView(List<SimpleReportItemViewModel> exportMessages,
            Dictionary<string, string> parameters);
    }
}
