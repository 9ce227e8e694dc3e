/*
 * Builds the main window at startup, loads a graph file for each "g" switch on the command line,
 * then shows the window. Arguments starting with "-", "\" or "/" are switches. A switch longer
 * than two characters carries its value glued on, so "-gdata.res" splits into "-g" and "data.res".
 * Any other argument is pushed as a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GraphViewer
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
    private void Application_Startup(object sender, StartupEventArgs e)
    {
      Window1  lWindow = new Window1( );
      Stack<string> lSwitchStack = new Stack<string>( );
      Stack<string> lValueStack = new Stack<string>( );

      if(e.Args.Length > 0)
      {
        string lArgName, lArgValue;

        foreach (string lItem in e.Args)
        {
          string  lString = lItem.Trim( );

          if (lString.StartsWith("-") || lString.StartsWith("\\") || lString.StartsWith("/"))
          {
            if( lString.Length > 2 )
            {
              lSwitchStack.Push(lString.Substring( 0, 2));
              lValueStack.Push(lString.Substring( 2));
            }
            else
            {
              lSwitchStack.Push(lString);
            }
          }
          else
          {
            lValueStack.Push(lString);
          }
        }

        // Pairs are formed only when the counts match; otherwise every argument is ignored.
        // Popping both stacks pairs the last switch with the last value, so "-g a.res -g b.res"
        // loads b.res before a.res.
        if (lSwitchStack.Count == lValueStack.Count)
        {
          while (lSwitchStack.Count > 0)
          {
            // Drops the one-character prefix, so "-g" and "/G" both compare as "g".
            lArgName = lSwitchStack.Pop().Substring(1);
            lArgValue = lValueStack.Pop( );
            if( lArgName.Equals("g", StringComparison.CurrentCultureIgnoreCase))
              lWindow.LoadFile(lArgValue);
          }
        }

      }
      lWindow.Show( );
    }

  }
}
