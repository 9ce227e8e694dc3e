/*
 * Exposes one shared routed command, "Show Graph", which the static constructor creates once.
 */
using System.Windows.Input;

namespace GraphViewer.Commands
{
  public class GraphCommands
  {
    static RoutedUICommand showGraph;


    static GraphCommands()
    {
      showGraph  = new RoutedUICommand("Show Graph", "showGraph", typeof(GraphCommands));
    }


    public static RoutedUICommand ShowGraph
    {
        get { return GraphCommands.showGraph; }
    }

  }
}
