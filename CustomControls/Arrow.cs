using System.Windows.Controls;

namespace CustomControls
{
    /// <summary>
    /// An arrow laid over the chart. Its look comes from the 'ArrowStyle' resource; a double-click
    /// selects it through the attached Selector.IsSelected, and F5 deletes the selected ones.
    /// </summary>
    public class Arrow : Control
    {
    }
}
