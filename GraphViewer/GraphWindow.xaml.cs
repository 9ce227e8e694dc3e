/*
 * Separate chart window where each ShowGraph call adds a new line series for a title, with its own
 * Y axis and the next colour from a six-brush palette. Y axes alternate between left and right. An
 * X axis is added only while the chart has no axes, so its title and range come from the first
 * title shown. The colour index and axis side are per-window state that advance on every call.
 */
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Media;
using ResultReader.DTO;

namespace GraphViewer
{
    /// <summary>
    /// Interaction logic for GraphWindow.xaml
    /// </summary>
    public partial class GraphWindow
    {
        /// <summary>
        /// Index of the brush for the next series; CreateDataPointStyle reads it before ShowGraph
        /// advances it.
        /// </summary>
        private int mColourIndex;

        private Brush[] mBrushes =
            {
                Brushes.DarkOliveGreen, Brushes.DarkRed,
                Brushes.DarkOrange, Brushes.DarkOrchid, Brushes.DeepPink, Brushes.DarkSlateBlue
            };

        /// <summary>
        /// Side for the next Y axis; it flips after each use, so the first axis goes left, the
        /// second right and the third left again.
        /// </summary>
        private AxisLocation mLocation = AxisLocation.Left;

        public GraphWindow()
        {
            InitializeComponent();
        }

        internal void ShowGraph(TitlesDTO lTitlesItem)
        {
            LineSeries lLineSeries = new LineSeries();
            lLineSeries.Style = Application.Current.Resources["bstyle"] as Style;
            lLineSeries.Title = lTitlesItem.Title;
            lLineSeries.IndependentValuePath = "X";
            lLineSeries.DependentValuePath = "Y";

            Style lStyle = CreateDataPointStyle(lTitlesItem);
            LinearAxis lYAxis = CreateYAxis(lTitlesItem);

            lLineSeries.DependentRangeAxis = lYAxis;
            lLineSeries.ItemsSource = lTitlesItem.XYData;
            lLineSeries.DataPointStyle = lStyle;
            theChart.Series.Add(lLineSeries);

            if (theChart.Axes.Count == 0)
            {
                theChart.Axes.Add(CreateXAxis(lTitlesItem));
            }

            // Advanced after the style has taken the current brush; for example, index 5 wraps to
            // 0.
            mColourIndex = (mColourIndex + 1) % mBrushes.Length;
        }

        private Style CreateDataPointStyle(TitlesDTO lTitlesItem)
        {
            Style baseStyle = (Style) LayoutRoot.Resources[("ToolTipDataPointStyle")];

            var lStyle = new Style(typeof (LineDataPoint), baseStyle);
            // Each call builds a new style based on ToolTipDataPointStyle, so series differ only
            // in background brush.
            lStyle.Setters.Add(new Setter
                                   {
                                       Property = LineDataPoint.BackgroundProperty,
                                       Value = mBrushes[mColourIndex]
                                   });
            return lStyle;
        }

        private LinearAxis CreateXAxis(TitlesDTO lTitlesItem)
        {
            LinearAxis lXLinearAxis = new LinearAxis();
            lXLinearAxis.GridLineStyle = Application.Current.Resources["gridLineStyle"] as Style;
            lXLinearAxis.Orientation = AxisOrientation.X;
            lXLinearAxis.ShowGridLines = false;
            lXLinearAxis.Title = lTitlesItem.XData.AxisTitle;
            lXLinearAxis.Minimum = lTitlesItem.XData.Start;
            lXLinearAxis.Maximum = lTitlesItem.XData.End;

            return lXLinearAxis;
        }


        private LinearAxis CreateYAxis(TitlesDTO lTitlesItem)
        {
            LinearAxis lYLinearAxis = new LinearAxis();
            lYLinearAxis.GridLineStyle = Application.Current.Resources["gridLineStyle"] as Style;
            lYLinearAxis.Location = mLocation;
            if (mLocation == AxisLocation.Left)
            {
                mLocation = AxisLocation.Right;
            }
            else
            {
                mLocation = AxisLocation.Left;
            }
            lYLinearAxis.Title = lTitlesItem.YData.AxisTitle;
            lYLinearAxis.Orientation = AxisOrientation.Y;
            lYLinearAxis.ShowGridLines = false;

            return lYLinearAxis;
        }
    }
}
