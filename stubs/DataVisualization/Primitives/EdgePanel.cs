// Stand-in for the chart library's EdgePanel (assembly
// System.Windows.Controls.DataVisualization.Toolkit), the chart area of GraphViewer's chart
// template: it lays its children over one another, as one grid cell does, and draws nothing.
namespace System.Windows.Controls.DataVisualization.Charting.Primitives
{
    public class EdgePanel : Grid
    {
    }
}
