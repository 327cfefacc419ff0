// Replacement for the maker's Ac.WpfControls: the integer up-down control, as far as the project
// calls it (the views' preload creates one).
using System.Windows.Controls;

namespace Ac.WpfControls
{
    public class IntegerUpDown : Control
    {
    }
}
