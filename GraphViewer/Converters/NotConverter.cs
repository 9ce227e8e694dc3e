using System;
using System.Windows.Data;
using System.Globalization;

namespace GraphViewer.Converters
{
    /// <summary>
    /// Turns a bool round, both ways: Hide Axis is checked when ShowAxis is false.
    /// </summary>
    public class NotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
