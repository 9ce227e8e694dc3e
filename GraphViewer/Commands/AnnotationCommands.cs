/*
 * Defines four routed UI commands for creating and deleting annotations and arrows, built once in
 * the static constructor and returned by read-only static properties. Every binding or command
 * source therefore shares the same instances.
 */
using System.Windows.Input;

namespace GraphViewer.Commands
{
    public class AnnotationCommands
    {
        private static RoutedUICommand createAnnotation;
        private static RoutedUICommand deleteAnnotation;
        private static RoutedUICommand createArrow;
        private static RoutedUICommand deleteArrow;

        static AnnotationCommands()
        {
            // The first argument is the display text and the second is the command name. The two
            // Create commands share their text, as do the two Delete commands, so only the name
            // tells each pair apart.
            createAnnotation  = new RoutedUICommand("Create" , "CreateAnnotation",typeof(AnnotationCommands));
            deleteAnnotation  = new RoutedUICommand("Delete" , "DeleteAnnotation",typeof(AnnotationCommands));
            createArrow  = new RoutedUICommand("Create" , "CreateArrow",typeof(AnnotationCommands));
            deleteArrow  = new RoutedUICommand("Delete" , "DeleteArrow",typeof(AnnotationCommands));
        }

        public static RoutedUICommand CreateAnnotation
        {
            get
            {
                return createAnnotation;
            }

        }

        public static RoutedUICommand DeleteAnnotation
        {
            get
            {
                return deleteAnnotation;
            }

        }

        public static RoutedUICommand CreateArrow
        {
            get
            {
                return createArrow;
            }

        }
        public static RoutedUICommand DeleteArrow
        {
            get
            {
                return deleteArrow;
            }

        }
    }
}
