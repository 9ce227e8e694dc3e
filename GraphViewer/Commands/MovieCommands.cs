/*
 * Defines two routed UI commands, with display text Play and Show Movie Window, created once in
 * the static constructor and exposed through read-only static properties so every user shares the
 * same instances.
 */
using System.Windows.Input;

namespace GraphViewer.Commands
{
    public class MovieCommands
    {
        private static RoutedUICommand showMovie;
        private static RoutedUICommand playMovie;

        public static RoutedUICommand ShowMovie
        {
            get
            {
                return showMovie;
            }
        }

        public static RoutedUICommand PlayMovie
        {
            get
            {
                return playMovie;
            }
        }

        static MovieCommands()
        {
            playMovie = new RoutedUICommand("Play", "PlayMovie", typeof(MovieCommands));
            showMovie = new RoutedUICommand("Show Movie Window", "ShowMovie", typeof(MovieCommands));
        }
    }
}
