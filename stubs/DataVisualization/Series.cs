// Stand-in for the chart library's series and data points (assembly
// System.Windows.Controls.DataVisualization.Toolkit): it holds what GraphViewer sets and reads,
// and draws nothing.
using System.Collections;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public interface ISeries
    {
    }

    public abstract class Series : Control, ISeries
    {
        public object Title { get; set; }
    }

    /// <summary>
    /// A series of points read from ItemsSource through the two value paths.
    /// </summary>
    public abstract class DataPointSeries : Series
    {
        public IEnumerable ItemsSource { get; set; }

        public string IndependentValuePath { get; set; }

        public string DependentValuePath { get; set; }

        public Style DataPointStyle { get; set; }
    }

    public class LineSeries : DataPointSeries
    {
        public static readonly DependencyProperty PolylineStyleProperty =
            DependencyProperty.Register("PolylineStyle", typeof(Style), typeof(LineSeries));

        /// <summary>
        /// The style of the Polyline the line is drawn with.
        /// </summary>
        public Style PolylineStyle
        {
            get { return (Style)GetValue(PolylineStyleProperty); }
            set { SetValue(PolylineStyleProperty, value); }
        }

        public Axis DependentRangeAxis { get; set; }

        public Axis IndependentAxis { get; set; }

        /// <summary>
        /// Where the line's points are drawn; null, since the stand-in draws none.
        /// </summary>
        public PointCollection Points { get; set; }
    }

    public abstract class DataPoint : Control
    {
    }

    public class LineDataPoint : DataPoint
    {
    }
}
