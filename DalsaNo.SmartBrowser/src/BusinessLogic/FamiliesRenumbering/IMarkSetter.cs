using System.Windows.Forms;
using DalsaNo.CommonControls.UI.Progress;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;

namespace DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    /// <summary>
    /// Writes calculated family marks to the families and to a grid. DataGridView and
    /// ProgressDialogService are settable, so a caller can supply both before calling
    /// WriteCalculatedMarks.
    /// </summary>
    public interface IMarkSetter
    {
        /// <summary>
        /// Sets or gets the data grid to which FamilyIndex should be written
        /// </summary>
        DataGridView DataGridView { get; set; }
        /// <summary>
        /// Sets or gets the progress dialog service for long running operations
        /// </summary>
        IProgressDialogService ProgressDialogService { get; set; }

        /// <summary>
        /// Writes marks back to families and grid.
        /// </summary>
        /// <param name="calculatedMarksResult"></param>
        NumberingResult WriteCalculatedMarks(ParameterData markParameter, ElementRenumbererResult<ElementAndCalculatedNumber<oType>> calculatedMarksResult);
    }
}
