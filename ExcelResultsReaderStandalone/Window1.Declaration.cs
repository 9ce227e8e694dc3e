using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;

namespace ExcelResultsReaderStandalone
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : System.Windows.Window
    {
    }
}
