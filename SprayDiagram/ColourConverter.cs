namespace SprayDiagram
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Converts a System.Drawing colour, as Legend holds them, to the WPF colour a brush takes.
    /// </summary>
    internal class ColourConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var colour = (System.Drawing.Color)value;

            return System.Windows.Media.Color.FromArgb(colour.A, colour.R, colour.G, colour.B);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
