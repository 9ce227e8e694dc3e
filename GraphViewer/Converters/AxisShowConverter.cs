/*
 * Turns a boolean binding into Visible for true and Hidden for false, so a hidden element keeps
 * its layout space; the cast throws if the value is null or not a bool, and conversion is one-way.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace GraphViewer.Converters
{
    public class AxisShowConverter: IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility lVisibility = Visibility.Hidden;
            bool lShow = (bool)value;
            if (lShow)
            {
                lVisibility = Visibility.Visible;
            }

            return lVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    
    }
}
