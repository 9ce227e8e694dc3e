using System.Windows.Controls;

namespace CustomControls
{
    /// <summary>
    /// A note laid over the chart. Its look, a box to type into that shows when it is selected,
    /// comes from the 'AnnotionStyle' resource; a double-click selects it through the attached
    /// Selector.IsSelected, and F4 deletes the selected ones.
    /// </summary>
    public class Annotation : Control
    {
    }
}
