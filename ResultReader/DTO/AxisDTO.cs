/*
 * Holds one chart axis's range and display settings for WPF binding. Start, End and Interval are
 * dependency properties. Coercion keeps Start below End by moving the other bound 0.01 away, and
 * validation requires Interval to be positive. Callers register data extents in max/min pairs.
 * Each add, and each remove that leaves values, recomputes a padded range snapped to whole major
 * intervals together with Places, the decimal places of that interval.
 */
using System.ComponentModel;
using System.Windows;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ResultReader.DTO
{
    public class AxisDTO : DependencyObject, INotifyPropertyChanged
    {
        public static readonly DependencyProperty StartProperty =
            DependencyProperty.Register("Start", typeof(Double), typeof(AxisDTO),
            new PropertyMetadata((double)0, (PropertyChangedCallback)null, startCoerceCallback));
        public static readonly DependencyProperty EndProperty =
            DependencyProperty.Register("End", typeof(Double), typeof(AxisDTO),
            new PropertyMetadata((double)0, (PropertyChangedCallback)null, endCoerceCallback));
        /// <summary>
        /// There is no coercion here. Because the validate callback rejects zero and negative
        /// values, setting one throws an ArgumentException.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(Double), typeof(AxisDTO),
            new PropertyMetadata((double)1), IntervalValidateCallback);

        private static void startPropertyChangedCallback(
            DependencyObject d, DependencyPropertyChangedEventArgs e) {
            AxisDTO o = d as AxisDTO;
            o.CoerceValue(EndProperty);
        }
        private static object intervalCoerceCallback(DependencyObject obj, object o) {
            double d = (double)o;
            if (d == 0) {
                d = 0.1;
            }
            else if (d < 0) {
                d = Math.Abs(d);
            }
            return d;
        }
        /// <summary>
        /// If the new start reaches End, End is raised first. For example, with End 5 and a new
        /// start of 7, End becomes 7.01.
        /// </summary>
        private static object startCoerceCallback(DependencyObject obj, object o) {
            AxisDTO g = obj as AxisDTO;
            double d = (double)o;
            if (d >= g.End) {
                g.End = d + 0.01;
            }
            return d;
        }
        /// <summary>
        /// This mirrors the start rule. For example, with Start 3 and a new end of 2, Start becomes
        /// 1.99.
        /// </summary>
        private static object endCoerceCallback(DependencyObject obj, object o) {
            AxisDTO g = obj as AxisDTO;
            double d = (double)o;
            if (d <= g.Start) {
                g.Start = d - 0.01;
            }
            return d;
        }
        private static bool IntervalValidateCallback(object value) {
            double v = (double)value;
            return v > 0;
        }

        /// <summary>
        /// This is the number of minor steps per major interval and serves as a divisor in the
        /// range calculation.
        /// </summary>
        private int minorTickFrequency;
        public int MinorTickFrequency {
            get {
                return minorTickFrequency;
            }
            set {
                minorTickFrequency = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MinorTickFrequency"));
            }
        }
        private int places;
        public int Places {
            get {
                return places;
            }
            set {
                places = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Places"));
            }
        }

        /// <summary>
        /// Values are stored as max, min pairs, but the range uses the overall largest and smallest
        /// of all entries.
        /// </summary>
        private List<double> mMaxMinList = new List<double>();
        private string mAxisPosition;
        private bool mShowGrid;
        private int mTitleFontSize = 12;
        private bool mShowaxis = true;
        private string mAxisTitle;

        public AxisDTO()
        {
            Places = 0;
            MinorTickFrequency = 5;
        }

        #region public methods

        public void AddMaxMin(double aMaxValue, double aMinValue)
        {
            mMaxMinList.Add( aMaxValue );
            mMaxMinList.Add( aMinValue );

            calculateMaxMinInterval();
        }
        /// <summary>
        /// Removes the first equal occurrence of each value. When nothing is left, the axis keeps
        /// its last range.
        /// </summary>
        public void RemoveMaxMin(double aMaxValue, double aMinValue)
        {
            mMaxMinList.Remove( aMaxValue );
            mMaxMinList.Remove( aMinValue );
            
            if (mMaxMinList.Count > 0)
            {
                calculateMaxMinInterval();
            }
        }
        /// <summary>
        /// Worked example with max 10 and min 0: the 5% buffer gives -0.5 to 10.5 and a raw step of
        /// 1.1. Places becomes 0 and the interval becomes 1. The minor step is 0.2, so the major
        /// interval is 1. The min snaps to -1 and the max to 11.
        /// </summary>
        private void calculateMaxMinInterval()
        {
            double max = mMaxMinList.Max();
            double min = mMaxMinList.Min();

            double minorStep = 0;
            double diff = max - min;
            double newMin = 0;
            double newMax = 0;

            if (diff != 0)
            {
                double buffer = diff*0.05;
                newMax = max + buffer;
                newMin = min - buffer;
                minorStep = (newMax - newMin)/10;
            }
            else if ( max == 0 && min == 0 )
            {
                newMax = 1;
                newMin = -1;
                minorStep = 0.2;
            }
            else
            {
                // When max equals min but is not zero, the padding is 5% of the value's magnitude.
                // For example, 4 gives 3.8 to 4.2.
                double buffer = Math.Abs( max*0.05 );
                newMax = max + buffer;
                newMin = min - buffer;
                minorStep = (newMax - newMin)/10;
            }

            Places = roundingNum( minorStep );
            double majorInterval = Math.Round( minorStep, Places, MidpointRounding.AwayFromZero );

            // The minor step is rounded to its own decimal places and the major interval is
            // rebuilt from it, so each major interval is exactly MinorTickFrequency minor steps.
            minorStep = majorInterval/MinorTickFrequency;
            int p = roundingNum(minorStep);
            minorStep = Math.Round( minorStep, p, MidpointRounding.AwayFromZero );
            majorInterval = minorStep*MinorTickFrequency;

            // Min snaps down to a multiple of the interval. Max snaps to the next multiple
            // strictly above it, so a max already on a multiple still gains one interval.
            double d = Math.Floor(newMin/majorInterval);
            newMin = d*majorInterval;
            d = Math.Floor(newMax/majorInterval);
            newMax = d*majorInterval + majorInterval;

            setStartEndInterval( newMin, newMax, majorInterval );
            
        }
        private void setStartEndInterval(double start, double end, double interval)
        {
            Interval = interval;

            // Setting order avoids coercion interfering. If the new end is below the current
            // Start, Start moves first so End's coercion won't push it. Otherwise End moves first.
            if (end < Start)
            {
                Start = start;
                End = end;
            }
            else
            {
                End = end;
                Start = start;
            }
            
        }
        /// <summary>
        /// Returns how many decimal places reach the leading digit of values below 1, and 0
        /// otherwise. For example, 0.2 gives 1, 0.04 gives 2, and 1.1 gives 0.
        /// </summary>
        private static int roundingNum(double aDouble)
        {
            Func<double, double> calculatePlaces = x => Math.Floor( Math.Log( x, 10 ) );
            double t = calculatePlaces( aDouble );

            if (t < 0)
            {
                t = t*-1;
            }
            else
            {
                t = 0;
            }

            return (int )t;
        }

        #endregion

        public string key { get; set; }

        #region public properties

        public double Start {
            get {
                return (double)GetValue( StartProperty );
            }
            set {
                SetValue( StartProperty, value );
            }
        }
        public double End {
            get {
                return (double)GetValue( EndProperty );
            }
            set {
                SetValue( EndProperty, value );
            }
        }
        public double Interval {
            get {
                return (double)GetValue( IntervalProperty );
            }
            set {
                SetValue( IntervalProperty, value );
            }
        }
        public string AxisPosition {
            get {
                return mAxisPosition;
            }
            set {
                mAxisPosition = value;
                OnPropertyChanged( new PropertyChangedEventArgs( "AxisPosition" ) );
            }
        }
        public bool ShowGrid {
            get {
                return mShowGrid;
            }
            set {
                mShowGrid = value;
                OnPropertyChanged( new PropertyChangedEventArgs( "ShowGrid" ) );
            }
        }

        public int TitleFontSize {
            get { return mTitleFontSize; }
            set { mTitleFontSize = value;
            OnPropertyChanged( new PropertyChangedEventArgs( "TitleFontSize" ) );}
        }

        public bool ShowAxis {
            get { return mShowaxis; }
            set { mShowaxis = value;
            OnPropertyChanged( new PropertyChangedEventArgs( "ShowAxis" ) );}
        }

        public string AxisTitle {
            get {
                return mAxisTitle;
            }
            set {
                mAxisTitle = value;
                OnPropertyChanged( new PropertyChangedEventArgs( "AxisTitle" ) );
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (PropertyChanged != null)
                PropertyChanged( this, e );
        }
        #endregion
    }
}
