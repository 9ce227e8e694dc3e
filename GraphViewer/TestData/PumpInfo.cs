/*
 * Holds a single point as x and y doubles.
 */
namespace GraphViewer.TestData
{
    public class PumpInfo
    {
        #region pump parameters
        public double x { set; get; }
        public double y { set; get; }
        #endregion
    }
}
