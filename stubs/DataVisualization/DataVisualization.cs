// Stand-in for the chart library's shared parts (assembly
// System.Windows.Controls.DataVisualization.Toolkit): the chart title and legend controls that
// GraphViewer's chart template places, and the value helpers its axis code calls.
using System.Globalization;

namespace System.Windows.Controls.DataVisualization
{
    public class Title : ContentControl
    {
    }

    public class Legend : HeaderedItemsControl
    {
    }

    /// <summary>
    /// A range of values; without data when made with no ends.
    /// </summary>
    public struct Range<T> where T : IComparable
    {
        private bool mHasData;
        private T mMinimum;
        private T mMaximum;

        public Range(T minimum, T maximum)
        {
            mHasData = true;
            mMinimum = minimum;
            mMaximum = maximum;
        }

        public bool HasData
        {
            get { return mHasData; }
        }

        public T Minimum
        {
            get { return mMinimum; }
        }

        public T Maximum
        {
            get { return mMaximum; }
        }

        public Range<double> ToDoubleRange()
        {
            if (!mHasData)
            {
                return new Range<double>();
            }
            return new Range<double>(Convert.ToDouble(mMinimum), Convert.ToDouble(mMaximum));
        }
    }

    public static class ValueHelper
    {
        public static int Compare(IComparable left, IComparable right)
        {
            return left.CompareTo(right);
        }

        /// <summary>
        /// Drops the noise that double arithmetic leaves past 15 significant digits, e.g.
        /// 0.1 + 0.2 gives 0.3.
        /// </summary>
        public static double RemoveNoiseFromDoubleMath(double value)
        {
            return double.Parse(value.ToString("G15", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
    }
}
