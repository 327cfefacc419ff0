/*
 * Contract that returns suggestions matching a filter string, as a non-generic sequence.
 */
using System.Collections;
using System.Collections.Generic;


namespace DalsaNo.Wpf.Controls.CustomControls.TextBoxes
{
    public interface ISuggestionProvider
    {
        IEnumerable GetSuggestions(string filter);
    }
}
