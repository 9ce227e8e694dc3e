/*
 * Defines three routed UI commands for exporting the chart, with display text XPS, PNG and JPEG.
 * Each is created once in the static constructor and exposed through a read-only static property,
 * so every binding or handler refers to the same command object.
 */
using System.Windows.Input;

namespace GraphViewer.Commands
{
    public class ExportCommands
    {

        private static RoutedUICommand exportChartToXps;
        private static RoutedUICommand exportChartToPng;
        private static RoutedUICommand exportChartToJpeg;

        /// <summary>
        /// Runs before any of the properties is first read, so none of them returns null.
        /// </summary>
        static ExportCommands()
        {
            exportChartToXps = new RoutedUICommand("XPS", "ExportChartToXps", typeof(ExportCommands));
            exportChartToPng = new RoutedUICommand("PNG", "ExportChartToPng", typeof(ExportCommands));
            exportChartToJpeg = new RoutedUICommand("JPEG", "ExportChartToJpeg", typeof(ExportCommands));
        }

        public static RoutedUICommand ExportChartToXps
        {
            get
            {
                return exportChartToXps;
            }
        }

        public static RoutedUICommand ExportChartToPng
        {
            get
            {
                return exportChartToPng;
            }
        }

        public static RoutedUICommand ExportChartToJpeg
        {
            get
            {
                return exportChartToJpeg;
            }
        }
    }
}
