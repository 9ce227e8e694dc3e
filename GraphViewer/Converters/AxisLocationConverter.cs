/*
 * Converts between axis-location names and the chart's AxisLocation values for data binding, in
 * both directions.
 */
using System;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;

namespace GraphViewer.Converters
{
  public class AxisLocationConverter: IValueConverter
  {
    public object Convert( object pValue, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
      AxisLocation  lAxisLocation = AxisLocation.Auto;
      string  lLocationText = pValue as string;

      // Matching is exact and case-sensitive. Any other text, such as "left" or "Auto", falls
      // through to AxisLocation.Auto.
      if (lLocationText.Equals("Left"))
        lAxisLocation =  AxisLocation.Left;
      else if( lLocationText.Equals("Right") )
        lAxisLocation = AxisLocation.Right;
      else if( lLocationText.Equals("Top") )
        lAxisLocation = AxisLocation.Top;
      else if( lLocationText.Equals("Bottom") )
        lAxisLocation = AxisLocation.Bottom;
      return lAxisLocation ;
    }

    public object ConvertBack( object pValue, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
      // A value not in the list below yields the empty string. Auto yields "Auto", which Convert
      // maps back to Auto through its default.
      string lLocation = "";
      AxisLocation lLocationValue = (AxisLocation)pValue;
      if( lLocationValue == AxisLocation.Left )
        lLocation =  "Left";
      else if( lLocationValue == AxisLocation.Right )
        lLocation = "Right";
      else if( lLocationValue == AxisLocation.Top )
        lLocation = "Top";
      else if(lLocationValue == AxisLocation.Bottom)
        lLocation = "Bottom";
      else if (lLocationValue == AxisLocation.Auto)
        lLocation = "Auto";

      return lLocation;
    }
  }
}
