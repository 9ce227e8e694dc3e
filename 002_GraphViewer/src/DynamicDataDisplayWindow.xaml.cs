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
        /// One flag is shared by every annotation in the window, so a double click on one toggles
        /// relative to the last toggle on any of them.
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
            // Flips the selection state on each double click and applies it to the clicked control
            // through the attached Selector.IsSelected property.
            mSelected = !mSelected;
            Selector.SetIsSelected((Control)sender, mSelected);
        }

    }
}
