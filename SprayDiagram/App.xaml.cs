using System.Windows;

namespace SprayDiagram
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Loads the spray XML file named by the first argument before the window, whose settings
        /// and first generation read it, is opened.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            XMLFile.Load(e.Args[0]);
            new Window1().Show();
        }
    }
}
