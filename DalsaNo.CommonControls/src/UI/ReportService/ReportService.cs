using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalsaNo.CommonControls.UI.ReportViews;

namespace DalsaNo.CommonControls.UI.ReportService
{
    /// <summary>
    /// Shows a report as a list grouped by its items' groups, each group's title with its count,
    /// and lets the user export it to a CSV file. The parameters "Title" and
    /// "ItemDescriptionColumnName" name the window and the item column.
    /// </summary>
    public class ReportService : IReportService
    {
        public void ShowExportReportView(List<SimpleReportItemViewModel> exportMessages, Dictionary<string, string> parameters)
        {
            string Label(string key, string defaultValue) => parameters != null && parameters.TryGetValue(key, out var v) ? v : defaultValue;

            var list = new ListView { Dock = DockStyle.Fill, View = View.Details };
            list.Columns.Add(Label("ItemDescriptionColumnName", "Item"), 300);
            list.Columns.Add("", 200);
            foreach (var group in exportMessages.GroupBy(m => m.Group))
            {
                var listGroup = new ListViewGroup($"{group.Key} ({group.Count()})");
                list.Groups.Add(listGroup);
                list.Items.AddRange(group.Select(m => new ListViewItem(new[] { m.ItemDescription, m.Message }, listGroup)).ToArray());
            }

            var export = new Button { Text = Ac.Mui.Localization.GetString("buttonExport", "Export"), Dock = DockStyle.Bottom };
            export.Click += (s, e) =>
            {
                using (var dialog = new SaveFileDialog { Filter = "CSV|*.csv" })
                    if (dialog.ShowDialog() == DialogResult.OK)
                        File.WriteAllLines(dialog.FileName, exportMessages.Select(m => string.Join(";", m.Group, m.ItemDescription, m.Message)));
            };

            using (var form = new Form { Text = Label("Title", ""), Width = 560, Height = 480, StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(list);
                form.Controls.Add(export);
                form.ShowDialog();
            }
        }
    }
}
