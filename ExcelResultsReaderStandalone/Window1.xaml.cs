/*
 * A WPF window opens one .res results file through ResultReader, shows its time and distance
 * results in two trees on two tabs, and writes the drawn series out as CSV files. Routed-command
 * handlers drive it. Open loads the file and sets the time and dist flags and the tabs' enabled
 * state. The CanExecute handlers gate the other commands on fileName and on the selection state of
 * the loaded results. Time results go to one file chosen in a save dialog, while distance results
 * go to one file per selected movie ROI inside a folder chosen once and kept in distFolder.Path. A
 * non-null fileName marks a file as open, and Close clears it so Open becomes available again.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using ResultReader.DTO;

namespace ExcelResultsReaderStandalone
{
    public partial class Window1 : Window
    {
        /// <summary>
        /// Set by openFile to whether the loaded results have any time ROIs; the time CSV commands
        /// do nothing while it is false.
        /// </summary>
        private bool time;
        /// <summary>
        /// Set by openFile to whether the loaded results have any movie ROIs; gates the distance
        /// CSV commands and Browse.
        /// </summary>
        private bool dist;
        /// <summary>
        /// Created once and reused by every SelectFolder call.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderDialog;
        /// <summary>
        /// Holds the folder that receives the distance CSVs; an empty Path is read as no folder
        /// chosen, and a chosen one also becomes the start folder of the time save dialog.
        /// </summary>
        private folder distFolder;
        /// <summary>
        /// Path of the open .res file; non-null enables Close and Browse, disables Open, and lets
        /// GenerateTimeCSV reopen a reader on the same file.
        /// </summary>
        private string fileName;

        /// <summary>
        /// After Open this and movieResultsCollection hold the same ResultsDTO; having two
        /// collections lets each tree's ItemsSource be set or left null on its own.
        /// </summary>
        public ObservableCollection<ResultsDTO> resultsCollection = new ObservableCollection<ResultsDTO>();
        public ObservableCollection<ResultsDTO> movieResultsCollection = new ObservableCollection<ResultsDTO>();
        /// <summary>
        /// Rebuilt from scratch for each movie ROI written by GenerateDistanceCSVs.
        /// </summary>
        private ObservableCollection<TitlesDTO> selectedMovieTitles = new ObservableCollection<TitlesDTO>();
        /// <summary>
        /// Kept between time exports and brought in step with IsDrawn at each export, so its order
        /// is the order titles were first added; cleared on Open and Close.
        /// </summary>
        private ObservableCollection<TitlesDTO> selectedTitles = new ObservableCollection<TitlesDTO>();
        public TabTitle defaultTabTitles = new TabTitle("Time Results", "Distance Results");

        public Window1()
        {
            InitializeComponent();
            folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            distFolder = new folder();
            folderDialog.Description = "Select where to save distance results CSVs";
            // The tab control binds its headers to these two strings.
            theTab.DataContext = defaultTabTitles;
        }

        private void Open_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = ".res";
            dialog.Filter = "Results File (.res)|*.res";
            dialog.AddExtension = true;
            dialog.Multiselect = false;
            Nullable<bool> result = dialog.ShowDialog();
            // Re-prompts until the chosen name ends in .res or the user cancels. For example,
            // picking data.txt shows the warning; OK reopens the dialog, and Cancel ends with
            // nothing opened.
            while (result == true && !CheckExt(dialog.FileName, ".res"))
            {
                MessageBoxResult answer = MessageBox.Show("Must be a .res results file", "Cannot open " + dialog.FileName, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                // Clears the rejected name so the reopened dialog starts blank.
                dialog.FileName = "";
                if (answer == MessageBoxResult.Cancel)
                {
                    result = false;
                    break;
                }
                result = dialog.ShowDialog();
            }
            if (result == true)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                openFile(dialog.FileName);
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Only one file can be open at a time, so Close must run before Open is enabled again.
        /// </summary>
        private void Open_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (fileName == null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void openFile(string filename)
        {
            // Drops the previous file's data and unbinds both trees, so a side with no ROIs shows
            // nothing from the previous file.
            resultsCollection.Clear();
            movieResultsCollection.Clear();
            selectedTitles.Clear();
            theTimeTree.ItemsSource = null;
            theDistanceTree.ItemsSource = null;
            ResultReader.BO.ResultReader reader = new ResultReader.BO.ResultReader(filename);
            fileName = filename;
            ResultsDTO results = reader.LoadResults();
            resultsCollection.Add(results);
            movieResultsCollection.Add(results);
            // The collection holds a single entry, so the flags and DataContext come from that
            // entry; with no time ROIs the tab control switches to index 1, the distance tab.
            foreach (ResultsDTO timeResults in resultsCollection)
            {
                if (timeResults.RoisCollection.Count > 0)
                {
                    theTimeTree.ItemsSource = resultsCollection;
                    timeTab.DataContext = timeResults;
                    time = true;
                }
                else
                {
                    time = false;
                    theTab.SelectedIndex = 1;
                }
            }
            foreach (ResultsDTO distResults in movieResultsCollection)
            {
                if (distResults.MovieRoisCollection.Count > 0)
                {
                    theDistanceTree.ItemsSource = movieResultsCollection;
                    distanceTab.DataContext = distResults;
                    dist = true;
                }
                else
                {
                    dist = false;
                }
            }
            // A tab whose side has no ROIs is disabled.
            timeTab.IsEnabled = time;
            distanceTab.IsEnabled = dist;
        }

        /// <summary>
        /// The trees stay bound to the cleared collections and so show nothing; setting fileName to
        /// null re-enables Open.
        /// </summary>
        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            selectedTitles.Clear();
            resultsCollection.Clear();
            selectedMovieTitles.Clear();
            movieResultsCollection.Clear();
            fileName = null;
            dist = false;
            time = false;
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (fileName != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// AllSelected != false is true for both true and null, so a partly selected tree still
        /// exports.
        /// </summary>
        private void CreateTimeCSV_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (time)
            {
                foreach (ResultsDTO results in resultsCollection)
                {
                    if (results.AllSelected != false)
                    {
                        CreateTimeCSV();
                    }
                }
            }
        }

        /// <summary>
        /// With one entry, that entry decides; the command is enabled only on tab 0 and when the
        /// time side's AllSelected is true or null.
        /// </summary>
        private void CreateTimeCSV_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            foreach (ResultsDTO results in resultsCollection)
            {
                if (results.AllSelected != false && theTab.SelectedIndex == 0)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
        }

        /// <summary>
        /// Same rule as the time check, applied to AllMSelected and enabled only on tab 1.
        /// </summary>
        private void CreateDistCSV_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            foreach (ResultsDTO results in movieResultsCollection)
            {
                if (results.AllMSelected != false && theTab.SelectedIndex == 1)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
        }

        /// <summary>
        /// If no folder is chosen yet, asks for one; if the folder dialog returns an empty path,
        /// nothing is written.
        /// </summary>
        private void CreateDistCSV_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (dist)
            {
                foreach (ResultsDTO results in movieResultsCollection)
                {
                    if (results.AllMSelected != false)
                    {
                        if (distFolder.Path != "")
                        {
                            GenerateDistanceCSVs();
                        }
                        else
                        {
                            distFolder.Path = SelectFolder();
                            if (distFolder.Path != "")
                            {
                                GenerateDistanceCSVs();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs both exports in turn: first the time save dialog, then the distance files, each
        /// only when its flag is set and its side has a selection.
        /// </summary>
        private void CreateCSV_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (time)
            {
                foreach (ResultsDTO results in resultsCollection)
                {
                    if (results.AllSelected != false)
                    {
                        CreateTimeCSV();
                    }
                }
            }
            if (dist)
            {
                foreach (ResultsDTO results in movieResultsCollection)
                {
                    if (results.AllMSelected != false)
                    {
                        if (distFolder.Path != "")
                        {
                            GenerateDistanceCSVs();
                        }
                        else
                        {
                            distFolder.Path = SelectFolder();
                            if (distFolder.Path != "")
                            {
                                GenerateDistanceCSVs();
                            }
                        }
                    }
                }
            }
        }

        private void CreateTimeCSV()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.AddExtension = true;
            dialog.DefaultExt = ".csv";
            dialog.Filter = "Comma-separated values file (.csv)|*.csv";
            dialog.Title = "Time results Save As";
            dialog.FileName = "";
            // Opens the save dialog in the distance folder once one has been chosen.
            if (distFolder.Path != "")
            {
                dialog.InitialDirectory = distFolder.Path;
            }
            Nullable<bool> result = dialog.ShowDialog();
            // Same re-prompt loop as Open, here requiring .csv.
            while (result == true && !CheckExt(dialog.FileName, ".csv"))
            {
                MessageBoxResult answer = MessageBox.Show("Must be a .csv comma-separated values file", "Cannot open " + dialog.FileName, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                dialog.FileName = "";
                if (answer == MessageBoxResult.Cancel)
                {
                    result = false;
                    break;
                }
                result = dialog.ShowDialog();
            }
            if (result == true)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                GenerateTimeCSV(dialog.FileName);
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// The reader is opened on the loaded .res file held in fileName; the filename parameter is
        /// only the CSV destination.
        /// </summary>
        private void GenerateTimeCSV(string filename)
        {
            ResultReader.BO.ResultReader reader = new ResultReader.BO.ResultReader(fileName);
            foreach (ResultsDTO results in resultsCollection)
            {
                foreach (RoisDTO rois in results.RoisCollection)
                {
                    foreach (TitlesDTO title in rois.Titles)
                    {
                        // Adds drawn titles not yet in the list, using the DTO that
                        // GetPointsForTitle returns, and removes titles no longer drawn; titles
                        // already present are left as they are.
                        if (title.IsDrawn && !selectedTitles.Contains(title))
                        {
                            selectedTitles.Add(reader.GetPointsForTitle(title));
                        }
                        else if (!title.IsDrawn && selectedTitles.Contains(title))
                        {
                            selectedTitles.Remove(title);
                        }
                    }
                }
            }
            GenerateCSV(filename, selectedTitles);
        }

        /// <summary>
        /// Returns the number of CSV files written.
        /// </summary>
        private int GenerateDistanceCSVs()
        {
            int count = 0;
            foreach (ResultsDTO results in movieResultsCollection)
            {
                foreach (MovieRoisDTO movieRois in results.MovieRoisCollection)
                {
                    // Handles only ROIs whose AllSelected is true or null, collecting every drawn
                    // distance title across all of the ROI's movie titles.
                    if (movieRois.AllSelected != false)
                    {
                        selectedMovieTitles.Clear();
                        foreach (MovieTitlesDTO movieTitles in movieRois.Titles)
                        {
                            foreach (TitlesDTO title in movieTitles.DistanceGraphDTOs)
                            {
                                if (title.IsDrawn)
                                {
                                    selectedMovieTitles.Add(title);
                                }
                            }
                        }
                        // Names each file after the ROI title inside the chosen folder, for
                        // example folder\Pipe1.csv.
                        string csvPath = distFolder.Path + "\\" + movieRois.Title + ".csv";
                        // A title whose combined path resolves outside the folder, for example one
                        // starting with ..\, is skipped and not counted.
                        if (!IsInsideFolder(distFolder.Path, csvPath))
                        {
                            continue;
                        }
                        GenerateCSV(csvPath, selectedMovieTitles);
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Not tied to a tab: the command is enabled when the time side is true or null, and
        /// otherwise the distance side decides.
        /// </summary>
        private void CreateCSV_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            foreach (ResultsDTO results in resultsCollection)
            {
                if (results.AllSelected != false)
                {
                    e.CanExecute = true;
                }
                else
                {
                    foreach (ResultsDTO movieResults in movieResultsCollection)
                    {
                        if (movieResults.AllMSelected != false)
                        {
                            e.CanExecute = true;
                        }
                        else
                        {
                            e.CanExecute = false;
                        }
                    }
                }
            }
        }

        private void Browse_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Lets the user choose the distance folder ahead of time; an empty result leaves no
            // folder chosen.
            distFolder.Path = SelectFolder();
        }

        private string SelectFolder()
        {
            // Clearing SelectedPath first makes a cancelled dialog return an empty string instead
            // of the previous choice; ShowDialog's result is not checked.
            folderDialog.SelectedPath = "";
            folderDialog.ShowNewFolderButton = true;
            folderDialog.ShowDialog();
            return folderDialog.SelectedPath;
        }

        private void Browse_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (dist && fileName != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name, so this writes whatever list it is
        /// given.
        /// </summary>
        private void GenerateCSV(string filename, ObservableCollection<TitlesDTO> selectedTitles)
        {
            // Opens the file with StreamWriter(path), which replaces any existing file of that
            // name.
            StreamWriter writer = new StreamWriter(filename);
            // The header row starts with an empty cell and then one cell per title, for example
            // ",A,B" for titles A and B.
            string line = "";
            foreach (TitlesDTO title in selectedTitles)
            {
                line = line + "," + title.Title;
            }
            writer.WriteLine(line);
            // The second row holds the first title's X axis name, then each title's Y axis name.
            line = selectedTitles[0].XData.AxisTitle;
            foreach (TitlesDTO title in selectedTitles)
            {
                line = line + "," + title.YData.AxisTitle;
            }
            writer.WriteLine(line);
            // Writes one row per point of the first title: its X, then each title's Y at the same
            // index. For example, two titles with three points give rows x0,a0,b0 through
            // x2,a2,b2. All titles are read as sharing the first title's X values and having at
            // least as many points.
            for (int i = 0; i < selectedTitles[0].XYData.Count; i++)
            {
                // The invariant culture writes "." as the decimal mark, so the comma stays free as
                // the separator whatever the machine's locale.
                line = selectedTitles[0].XYData[i].X.ToString(CultureInfo.InvariantCulture);
                foreach (TitlesDTO title in selectedTitles)
                {
                    line = line + "," + title.XYData[i].Y.ToString(CultureInfo.InvariantCulture);
                }
                writer.WriteLine(line);
            }
            writer.Close();
        }

        private void Exit(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private static bool IsInsideFolder(string folderPath, string filePath)
        {
            // Appending a separator to the normalised folder stops a sibling from matching by
            // prefix; C:\out becomes C:\out\, which C:\output\x.csv does not start with.
            string root = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case.
            return Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private bool CheckExt(string filename, string ext)
        {
            // GetExtension includes the dot and the comparison ignores case, so A.RES passes for
            // ".res".
            if (Path.GetExtension(filename).Equals(ext, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }
    }
}
