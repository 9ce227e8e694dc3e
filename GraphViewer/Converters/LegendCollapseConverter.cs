/*
 * Maps a boolean to Visibility for one-way binding. True shows the element and false collapses it;
 * converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace GraphViewer.Converters
{
  public class LegendCollapseConverter: IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      Visibility lVisibility = Visibility.Collapsed;
      // The value must be a boxed bool, since the cast rejects any other type.
      bool lCollapse = (bool)value;
      if( lCollapse )
        lVisibility = Visibility.Visible;
      return lVisibility;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
