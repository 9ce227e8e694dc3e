/*
 * Holds one x/y point of sample valve data.
 */
namespace GraphViewer.TestData
{
  public class ValveData
  {
    public double x { get; set; }
    public double y { get; set; }
  }
}
