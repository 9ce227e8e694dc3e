using System.Windows;
using System.Windows.Controls;

namespace GraphViewer
{
  /// <summary>
  /// Interaction logic for TestWindow.xaml
  /// </summary>
  public partial class TestWindow : Window
  {
    /// <summary>
    /// Hosts a single chart named chart1, declared in the XAML.
    /// </summary>
    public TestWindow()
    {
      InitializeComponent();
    }
  }
}
