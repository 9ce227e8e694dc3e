/*
 * Produces minor tick positions for a linear chart axis by splitting each major interval into
 * MinorTickFrequency equal steps. The toolkit asks GetMinorTickMarkValues for ticks, which wraps a
 * lazy generator. That generator computes and stores the actual interval, floors a start value to
 * a multiple of it, and walks major steps up to the range maximum. Changing the frequency, which
 * defaults to 5, invalidates the axis so ticks are generated again.
 */
using System;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls.DataVisualization;
using System.Collections.Generic;
using System.Linq;

namespace GraphViewer.Axis
{
    public class LinearAxisMinorTicks :
        System.Windows.Controls.DataVisualization.Charting.LinearAxis
    {
        #region Minor Tick Interval Frequency property
        public static readonly DependencyProperty MinorTickFrequencyProperty =
            DependencyProperty.Register(
                "MinorTickFrequency",
                typeof(int),
                typeof(LinearAxisMinorTicks),
                new PropertyMetadata(5, OnMinorTickIntervalFrequencyChanged));

        private static void
         OnMinorTickIntervalFrequencyChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
        {
            LinearAxisMinorTicks axis = (LinearAxisMinorTicks)d;
            axis.OnMinorTickIntervalFrequencyChanged();
        }

        private void OnMinorTickIntervalFrequencyChanged()
        {
            // Invalidating the axis makes it lay out again, which calls GetMinorTickMarkValues
            // with the new frequency.
            OnInvalidated(new RoutedEventArgs());
        }

        public int MinorTickFrequency
        {
            get
            {
                return (int)GetValue(MinorTickFrequencyProperty);
            }
            set
            {
                SetValue(MinorTickFrequencyProperty, value);
            }
        }
        #endregion
        #region Methods

        protected override IEnumerable<IComparable> GetMinorTickMarkValues(Size availableSize)
        {
            return GetMinorValues(availableSize).Cast<IComparable>();
        }

        private IEnumerable<double> GetMinorValues(Size availableSize)
        {
            // No ticks are produced when the range has no data, its minimum equals its maximum, or
            // the axis has no length.
            if (ActualRange.HasData && ValueHelper.Compare(ActualRange.Minimum, ActualRange.Maximum) != 0 && GetLength(availableSize) != 0)
            {
                Range<double> typedActualRange = ActualRange.ToDoubleRange();
                double actualInterval = CalculateActualInterval(availableSize);
                // Storing the computed interval first makes the ActualInterval reads below return
                // this same value.
                SetValue(ActualIntervalProperty, actualInterval);

                double startValue = AlignToInterval(typedActualRange.Minimum, ActualInterval);

                // Example: an interval of 10 and a frequency of 5 give a step of 2, so from a
                // major at 0 the loop yields 2, 4, 6 and 8, which is frequency minus one ticks per
                // span.
                double minorTickValue = actualInterval / MinorTickFrequency;

                double nextValue = startValue;
                double nextMinorValue = startValue;

                int counter = 1;

                while (nextValue <= typedActualRange.Maximum)
                {
                    for (int i = 1; i < MinorTickFrequency; i++)
                    {
                        // Minor values at or beyond the maximum are skipped; once one fails,
                        // nextMinorValue stops advancing, so the rest of that span is skipped too.
                        if (nextMinorValue + minorTickValue < typedActualRange.Maximum)
                        {
                            yield return nextMinorValue + minorTickValue;
                            nextMinorValue = nextValue + i * minorTickValue;
                        }
                    }

                    nextValue = startValue + counter * ActualInterval;
                    nextMinorValue = nextValue;
                    counter++;
                }
            }
        }

        /// <summary>
        /// Floors to a multiple of interval: 13 with interval 10 gives 10, and -3 gives -10.
        /// </summary>
        private static double AlignToInterval(double value, double interval)
        {
            return ValueHelper.RemoveNoiseFromDoubleMath(ValueHelper.RemoveNoiseFromDoubleMath(
                Math.Floor(value / interval)) * interval);
        }

        #endregion
    }
}
