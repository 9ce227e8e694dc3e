/*
 * Plays a chosen set of distance graphs as an animation. A background worker steps through the
 * graphs and hands each graph's XY data to the UI thread as progress, where it replaces the points
 * bound to the chart's line series. The Y axis range is fixed from all frames before playback
 * starts. When the worker finishes, the data is cleared and the window closes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;
using ResultReader.DTO;

namespace GraphViewer
{
    /// <summary>
    /// Interaction logic for MovieWindow.xaml
    /// </summary>
    public partial class MovieWindow : Window
    {
        #region private members
        private readonly ObservableCollection<ResultsDTO> mMovieTree = new ObservableCollection<ResultsDTO>();
        /// <summary>
        /// Runs one playback at a time. CanExecute disables the play command while it is busy,
        /// because starting a busy BackgroundWorker throws.
        /// </summary>
        private readonly BackgroundWorker mWorker = new BackgroundWorker();
        /// <summary>
        /// Holds the points currently on the chart. It is bound once as the series source and then
        /// changed in place, so the chart sees adds and replacements rather than a new collection.
        /// </summary>
        private readonly ObservableCollection<XYDto> mDataList = new ObservableCollection<XYDto>();
        #endregion

        #region constructors
        public MovieWindow()
        {
            InitializeComponent();

            mWorker.WorkerReportsProgress = true;
            mWorker.WorkerSupportsCancellation = true;
            mWorker.DoWork += new DoWorkEventHandler(mWorker_DoWork);
            mWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(mWorker_RunWorkerCompleted);
            mWorker.ProgressChanged += new ProgressChangedEventHandler(mWorker_ProgressChanged);

            theMovieLineSeries.ItemsSource = mDataList;
        }



        #endregion



        #region event handlers

        private void mWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The value is the frame index from DoWork, counted from 0, against a Maximum of the
            // frame count. With 50 frames the bar reaches 49 before it is reset.
            progressBar.Value = e.ProgressPercentage;

            var xy = e.UserState as ObservableCollection<XYDto>;

            // The first frame fills the empty list. Later frames overwrite it point by point up to
            // the current count, which assumes each frame has at least as many points as the
            // first; extra points are not added.
            if (mDataList.Count == 0)
            {
                foreach (var dto in xy)
                {
                    mDataList.Add(dto);
                }
            }
            else
            {
                for (int i=0; i<mDataList.Count; i++)
                    mDataList[i] = xy[i];
            }

        }

        private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.Value = 0;
            mDataList.Clear();
            // Pauses for one second on the UI thread before closing, so the window closes after
            // every playback.
            Thread.Sleep(1000);
            this.Close();
        }

        /// <summary>
        /// Runs on a worker thread, with the argument passed in by ShowGraph. Cancellation is
        /// checked only once, before the loop. The 20 ms sleep after each report limits playback to
        /// about 50 frames per second.
        /// </summary>
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var result = e.Argument as MovieTitlesDTO;
            var worker = sender as BackgroundWorker;
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            int count = 0;
            foreach (TitlesDTO lDTO in result.DistanceGraphDTOs)
            {
                worker.ReportProgress(count++, lDTO.XYData);
                Thread.Sleep(20);
            }

        }
        #endregion

        #region event handlers


        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs args)
        {
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Owner must be a Window1 set before the window loads, or this cast fails.
            treeViewMovies.ItemsSource = ((Window1)Owner).mGraphTree;
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            if (mWorker.IsBusy)
                e.CanExecute = false;
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Only a MovieTitlesDTO selection starts playback; any other selected node is ignored.
            var lDto = treeViewMovies.SelectedItem as MovieTitlesDTO;

            if (lDto != null)
            {
                ShowGraph(lDto);

            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// The progress handlers run on this same UI thread, so SetUpChart finishes before the
        /// first frame is applied, even though the worker starts first.
        /// </summary>
        public void ShowGraph(MovieTitlesDTO lDto)
        {
            progressBar.Value = 0;
            progressBar.Maximum = lDto.DistanceGraphDTOs.Count;
            mWorker.RunWorkerAsync(lDto);
            SetUpChart(lDto);


        }

        #endregion

        #region private methods

        private void SetUpChart(MovieTitlesDTO lDto)
        {
            var lMovieRois = lDto.MovieRois;
            
            //calculate upper and lower bounds
            var yMax = double.MinValue;
            var yMin = double.MaxValue;
            
            // Collects one overall Y minimum and maximum across all frames, so the axis stays
            // still during playback. For example, frames spanning 2 to 5 and -1 to 3 give -1 to 5.
            foreach (TitlesDTO title in lDto.DistanceGraphDTOs)
            {
                var vals = title.XYData.Select(p => p.Y);
                var yMaxInter = vals.Max();
                var yMinInter = vals.Min();
                if (yMaxInter>yMax)
                    yMax = yMaxInter;
                if (yMinInter < yMin)
                    yMin = yMinInter;
            }
            
            
            var xAxis = "";
            // The X axis gets a title, made of the entry's title and pipe length, only when there
            // is exactly one X data entry; otherwise the title stays empty.
            if (lMovieRois.XData.Count == 1)
                xAxis = string.Format("{0}. Pipe Length {1}", lMovieRois.XData[0].Title, lMovieRois.XData[0].PipeLength);
            theMovie.Title = lMovieRois.Title;
            // Assumes the series uses linear axes for both its dependent and independent axes.
            var yAxis = (LinearAxis)theMovieLineSeries.DependentRangeAxis;
            yAxis.Maximum = yMax;
            yAxis.Minimum = yMin;
            yAxis.Title = lDto.Title;
            var dAxis = (LinearAxis)theMovieLineSeries.IndependentAxis;
            dAxis.Title = xAxis;

        }

        #endregion
    }
}
