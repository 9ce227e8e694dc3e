/*
 * A WPF binding converter that turns a System.Drawing.Size into a double for display. It chooses
 * which side to report from the vessel type held in the shared XMLFile instance. ConvertBack goes
 * the other way, converting the bound value to an integer and mapping it through
 * ResolutionFromInt.
 */
using System.Globalization;
using System.Windows.Data;
using System.Drawing;

namespace SprayDiagram
{
    class ResolutionConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, 
            object parameter, CultureInfo culture)
        {
            //determine vessel type
            switch (XMLFile.Instance.VesselType)
            {
                case VesselTypeEnum.Type.SPHERE:
                    {
                        // Spheres always report the height, whatever the width is.
                        return (double)((Size)value).Height;
                    }
                case VesselTypeEnum.Type.VERTICAL_CYLINDER:
                    {
                        int xScale = ((Size)value).Width;
                        int yScale = ((Size)value).Height;

                        // Integer division gives 0 only when height is less than width, so the
                        // smaller side is returned. For example, 200×100 gives 100/200 = 0 and
                        // returns Height 100, while 100×200 or 100×100 returns Width 100. A zero
                        // width makes the division throw.
                        if (yScale / xScale == 0) { return (double)((Size)value).Height; }
                        else { return (double)((Size)value).Width; }
                    }
                // Uses the same smaller-side rule as the vertical cylinder.
                case VesselTypeEnum.Type.HORIZONTAL_CYLINDER:
                    {
                        int xScale = ((Size)value).Width;
                        int yScale = ((Size)value).Height;

                        if (yScale / xScale == 0) { return (double)((Size)value).Height; }
                        else { return (double)((Size)value).Width; }
                     }
                case VesselTypeEnum.Type.RECTANGULAR_AREA:
                    {
                        int xScale = ((Size)value).Width;
                        int yScale = ((Size)value).Height;

                        if (yScale / xScale == 0) { return (double)((Size)value).Height; }
                        else { return (double)((Size)value).Width; }
                    }
                default:
                    {
                        // Any other vessel type falls back to a fixed 4.
                        return 4d;
                    }
            }
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, CultureInfo culture)
        {
            return ResolutionFromInt.Get(System.Convert.ToInt32(value));
        }
    }
}
