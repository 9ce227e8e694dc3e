/*
 * Binds a FlowDensity to text in user units. Convert rounds to the configured number of decimal
 * places and applies the configured format string, and ConvertBack parses the text in the current
 * culture into a new FlowDensity, stored through the user-unit setter.
 */
namespace SprayDiagram
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Converts a decimal to the number decimal places defined in the xml into
    /// correct format.
    /// </summary>
    internal class DecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = (FlowDensity)value;

            // The unboxed struct is a local copy, so this rounding does not change the bound
            // source value.
            val.UserUnitsValue = Math.Round(val.UserUnitsValue, XMLFile.Instance.DecimalPlaces);

            return val.UserUnitsValue.ToString(XMLFile.Instance.DecimalFormat);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = (string)value;

            return new FlowDensity
            {
                UserUnitsValue = double.Parse(
            val,
            CultureInfo.CurrentCulture)
            };
        }
    }
}
