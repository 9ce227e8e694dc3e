using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CustomControls;
using System.Windows.Input;

namespace GraphViewer
{
    /// <summary>
    /// Interaction logic for DynamicDataDisplayWindow.xaml
    /// </summary>
    public partial class DynamicDataDisplayWindow : Window
    {
        /// <summary>
        /// The state set by the last double click.
        /// </summary>
        private bool mSelected;

        public DynamicDataDisplayWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 在双击的是修改注释框是否选中。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Annotation_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Flips the clicked control's own selection state through the attached
            // Selector.IsSelected property.
            mSelected = !Selector.GetIsSelected((Control)sender);
            Selector.SetIsSelected((Control)sender, mSelected);
        }

    }
}
