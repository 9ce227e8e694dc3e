// Stand-in for the chart library's axes (assembly System.Windows.Controls.DataVisualization.Toolkit):
// it holds what GraphViewer sets, binds and reads, and draws nothing.
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public enum AxisLocation
    {
        Auto,
        Left,
        Top,
        Right,
        Bottom
    }

    public enum AxisOrientation
    {
        X,
        Y
    }

    public abstract class Axis : Control
    {
        public static readonly DependencyProperty LocationProperty =
            DependencyProperty.Register("Location", typeof(AxisLocation), typeof(Axis), new PropertyMetadata(AxisLocation.Auto));

        public AxisLocation Location
        {
            get { return (AxisLocation)GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }

        public AxisOrientation Orientation { get; set; }

        /// <summary>
        /// Called when what the axis shows has changed.
        /// </summary>
        protected virtual void OnInvalidated(RoutedEventArgs args)
        {
        }

        /// <summary>
        /// The length the axis runs along in the given size: its width across, its height up.
        /// </summary>
        protected double GetLength(Size availableSize)
        {
            return Orientation == AxisOrientation.X ? availableSize.Width : availableSize.Height;
        }
    }

    public abstract class DisplayAxis : Axis
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(DisplayAxis));
        public static readonly DependencyProperty ShowGridLinesProperty =
            DependencyProperty.Register("ShowGridLines", typeof(bool), typeof(DisplayAxis));

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool ShowGridLines
        {
            get { return (bool)GetValue(ShowGridLinesProperty); }
            set { SetValue(ShowGridLinesProperty, value); }
        }

        public Style GridLineStyle { get; set; }

        public Style TitleStyle { get; set; }

        public Style AxisLabelStyle { get; set; }
    }

    public abstract class NumericAxis : DisplayAxis
    {
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double?), typeof(NumericAxis));
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double?), typeof(NumericAxis));

        public double? Minimum
        {
            get { return (double?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double? Maximum
        {
            get { return (double?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// From Minimum to Maximum once both are set; without data until then.
        /// </summary>
        public Range<IComparable> ActualRange
        {
            get
            {
                if (Minimum.HasValue && Maximum.HasValue)
                {
                    return new Range<IComparable>(Minimum.Value, Maximum.Value);
                }
                return new Range<IComparable>();
            }
        }

        /// <summary>
        /// Where the minor tick marks go; none unless a subclass says.
        /// </summary>
        protected virtual IEnumerable<IComparable> GetMinorTickMarkValues(Size availableSize)
        {
            return Enumerable.Empty<IComparable>();
        }
    }

    public class LinearAxis : NumericAxis
    {
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(double?), typeof(LinearAxis));
        public static readonly DependencyProperty ActualIntervalProperty =
            DependencyProperty.Register("ActualInterval", typeof(double), typeof(LinearAxis));

        public double? Interval
        {
            get { return (double?)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        public double ActualInterval
        {
            get { return (double)GetValue(ActualIntervalProperty); }
        }

        /// <summary>
        /// The step between major ticks: Interval when set, else a tenth of the range.
        /// </summary>
        protected virtual double CalculateActualInterval(Size availableSize)
        {
            if (Interval.HasValue)
            {
                return Interval.Value;
            }
            Range<double> range = ActualRange.ToDoubleRange();
            return (range.Maximum - range.Minimum) / 10;
        }
    }

    public class AxisLabel : Control
    {
        public static readonly DependencyProperty StringFormatProperty =
            DependencyProperty.Register("StringFormat", typeof(string), typeof(AxisLabel));

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            set { SetValue(StringFormatProperty, value); }
        }
    }
}
