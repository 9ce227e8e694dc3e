/*
 * Loads results files into one shared tree collection and draws their titles on the chart. A file
 * is read through ResultReader. installDelegate then attaches a GraphController to each title's
 * PropertyChanged, so setting a title's IsDrawn, from a tree check box or from a DDE command, is
 * what drives drawing. A DDE server named "GraphViewer" accepts conversations only for loaded file
 * names. Its Execute commands either tick a title through a parser or open a MovieWindow for a
 * pipe. Chart export, printing, copying, notes and arrows on the chart's "c1" canvas, and
 * Ctrl-drag x-zoom with Alt-click undo all work on the same chart.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

using NDde.Server;
using GraphViewer.DDE;
using ResultReader.DTO;
using ResultReader.BO;
using GraphViewer.DDE.Pasers;
using GraphViewer.Controllers;
using GraphViewer.Zoom;
using CustomControls;

namespace GraphViewer
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// DDE server created and registered in the constructor; its three events feed the handlers
        /// below.
        /// </summary>
        private GraphViewerServer mServer;
        /// <summary>
        /// Every loaded file's results, in opening order; the DDE handlers and the movie command
        /// scan it on each call.
        /// </summary>
        public ObservableCollection<ResultsDTO> mGraphTree = new ObservableCollection<ResultsDTO>();

        /// <summary>
        /// Written by Annotation_MouseDoubleClick with the new selection state of the last
        /// double-clicked note or arrow.
        /// </summary>
        private bool mSelected;
        /// <summary>
        /// Canvas position where a Ctrl-drag began; reset to (0,0) on button up, so an X of 0 tells
        /// c1_MouseMove that no drag is running.
        /// </summary>
        private Point mStartPoint;
        private Point mEndPoint;

        /// <summary>
        /// The single zoom rectangle, non-null only between a Ctrl mouse down and the following
        /// mouse up.
        /// </summary>
        private System.Windows.Shapes.Rectangle mZoomRect;

        public Window1()
        {
            // The DDE server is registered before InitializeComponent runs.
            mServer = new GraphViewerServer("GraphViewer");
            mServer.Register();

            // BeforeConnect decides whether a conversation is accepted; Execute handles each
            // command sent over an accepted conversation.
            mServer.BeforeConnect += new GraphViewerServer.BeforeConnectHandler(Server_BeforeConnect);
            mServer.AfterConnect += new GraphViewerServer.AfterConnectHandler(Server_AfterConnect);
            mServer.Execute += new GraphViewerServer.ExecuteHandler(Server_Execute);

            InitializeComponent();

            // All three trees share one collection, so opening a file updates every tab. Each
            // tree's templates choose the child collection to show: RoisCollection for pressure,
            // MovieRoisCollection for distance, EnvelopeCollection for envelope.
            treeViewGraphs.ItemsSource = mGraphTree;
            treeViewGraphsDistance.ItemsSource = mGraphTree;
            treeViewGraphsEnvelope.ItemsSource = mGraphTree;
        }

        /// <summary>
        /// Runs for each DDE Execute command and always reports it as processed, whether or not
        /// anything was matched or drawn.
        /// </summary>
        private DdeServer.ExecuteResult Server_Execute(NDde.Server.DdeConversation conversation, string command)
        {
            // The command is comma separated, so an empty trailing field still yields an empty
            // last part.
            string[] parts = command.Split(',');
            
            // If command is not a 'Movie' command ....
            if (notMovie(parts))
            {
                // AbstractParser is a DDE parser
                AbstractParser parser = ParserFactory.GetParser(parts[0]);

                // Parse string command to work out which Results Title to load and plot on chart
                if (parser != null)
                {
                    // Initialise runs on the calling DDE thread; the parser is then used inside
                    // the dispatcher callback below.
                    parser.Initialise(parts);                   

                    // If title is found plot it on chart otherwise do nothing.
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                    {
                        // The lookup and the IsDrawn change run on the window's dispatcher,
                        // because setting IsDrawn makes GraphController draw on the chart, which
                        // belongs to the UI thread.
                        foreach (ResultsDTO rDto in mGraphTree)
                        {
                            string fileName = Path.GetFileName(rDto.FilePath);
                            // The topic is compared with the file name only, case sensitive and
                            // without folder; if two loaded files share a name, both get the title
                            // ticked.
                            if (fileName.Equals(conversation.Topic))
                            {
                                // The parser picks the title from this file's results; null means
                                // the command named no title here.
                                TitlesDTO gDto = parser.GetGraphTitle(rDto);
                                if (gDto != null)
                                {
                                    // Tell delegate method in GraphController to plot chart
                                    gDto.IsDrawn = true;
                                }
                            }
                        }
                    });
                }
            }

            return DdeServer.ExecuteResult.Processed;
        }
        
        // Check that topic sends is not a 'Movie' type
        // return true if file is real-time otherwise false
        private bool notMovie(string[] parts)
        {
            // Tests the command and also acts on it: a movie command opens its window as a side
            // effect before false is returned.
            bool isResult = true;
            // A movie command has exactly five parts, "pipe" and "x" first (any case) and an empty
            // fifth, e.g. "pipe,x,12,1," gives parts "pipe", "x", "12", "1", "", so pipe label
            // "12" and the pressure prefix.
            if (parts.Count() == 5 && String.IsNullOrEmpty(parts[4]) && parts[0].Equals("pipe", StringComparison.CurrentCultureIgnoreCase) && parts[1].Equals("x", StringComparison.CurrentCultureIgnoreCase))
            {
                isResult = false;
                // Captured into locals because the dispatcher delegate runs later on the UI
                // thread.
                String pipeLabel = parts[2];
                String lTitle = "";

                // The fourth part picks the title prefix: 1 is pressure, 2 is flowrate and 3 is
                // cavity volume. Any other value leaves the prefix empty, which matches no title,
                // so no movie opens.
                if (parts[3].Equals("1"))
                {
                    lTitle = "pressure";
                }
                else if (parts[3].Equals("2"))
                {
                    lTitle = "flowrate";
                }
                else if (parts[3].Equals("3"))
                {
                    lTitle = "cavity volume";
                }

                Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                {
                    foreach (ResultsDTO rDto in mGraphTree)
                    {
                        // SingleOrDefault throws if one file holds more than one movie ROI with
                        // the same pipe number (compared ignoring case).
                        MovieRoisDTO movieDTO = rDto.MovieRoisCollection.Where(mrDto => mrDto.PipeNumber.Equals(pipeLabel, StringComparison.CurrentCultureIgnoreCase)).SingleOrDefault();
                        if (movieDTO != null)
                        {
                            // An empty prefix makes the predicate false for every title, so
                            // titleDTO stays null. More than one title starting with the prefix
                            // throws.
                            MovieTitlesDTO titleDTO = movieDTO.Titles.Where(tDto => lTitle.Length > 0 && tDto.Title.StartsWith(lTitle, StringComparison.CurrentCultureIgnoreCase)).SingleOrDefault();
                            if (titleDTO != null)
                            {
                                // Owner ties the movie window to this window, so it stays above it
                                // and closes with it.
                                MovieWindow movieWindow = new MovieWindow();
                                movieWindow.Owner = this;
                                if (!movieWindow.IsVisible)
                                {
                                    movieWindow.Show();
                                    movieWindow.ShowGraph(titleDTO);
                                    // Stops after the first file whose pipe and title match, so
                                    // one command opens at most one movie window.
                                    break;
                                }
                            }
                        }
                    }
                });

            }
            return isResult;
        }

        /// <summary>
        /// Returning false refuses the DDE conversation.
        /// </summary>
        private bool Server_BeforeConnect(string topic)
        {
            // Allow the connection only if the topic is a loaded results file.
            bool found = false;
            foreach (ResultsDTO rDto in mGraphTree)
            {
                // Same name-only, case-sensitive match as Server_Execute, so a client connects
                // with the bare file name as topic.
                String fileName = Path.GetFileName(rDto.FilePath);
                if (fileName.Equals(topic))
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        private void Server_AfterConnect(NDde.Server.DdeConversation conversation)
        {
        }

        /// <summary>
        /// Handlers named CommandBinding_CanExecute and CommandBinding_CanExecute_1 enable their
        /// commands unconditionally.
        /// </summary>
        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Shows the open dialog for .res files and loads the chosen file with the wait cursor
        /// shown.
        /// </summary>
        private void OpenCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.FileName = "Trans";
            dlg.DefaultExt = ".res";
            dlg.Filter = "Results File (.res)|*.res";

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // OverrideCursor applies to the whole application until set back to null after
                // loading.
                Mouse.OverrideCursor = Cursors.Wait;
                // Open document
                string filename = dlg.FileName;
                openFile(filename);
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Reads the whole results file, wires its titles, then adds it to the shared collection,
        /// which updates all three trees at once.
        /// </summary>
        private void openFile(string filename)
        {
            var resultReader = new ResultReader.BO.ResultReader(filename);
            ResultsDTO res = resultReader.LoadResults();

            // Add a delegate for when user changes properties and new graph drawn
            installDelegate(res);

            // Added last so the trees only ever show titles that already have their controllers
            // attached.
            mGraphTree.Add(res);
        }

        /// <summary>
        /// Each title gets its own GraphController subscribed to PropertyChanged; pressure and
        /// envelope titles also start unticked, while distance titles keep the IsDrawn they were
        /// loaded with.
        /// </summary>
        private void installDelegate(ResultsDTO res)
        {
            foreach (RoisDTO rDto in res.RoisCollection)
            {
                foreach (TitlesDTO lDto in rDto.Titles)
                {
                    // Titles load ticked; unticked here so the boxes start as the empty chart.
                    lDto.IsDrawn = false;
                    // A new controller per title, each constructed with this window.
                    GraphController lController = new GraphController(this);
                    lDto.PropertyChanged += lController.lTdto_PropertyChanged;
                }
            }
           
            foreach (MovieRoisDTO mDto in res.MovieRoisCollection)
            {
                foreach(MovieTitlesDTO tDto in mDto.Titles)
                {
                    // Distance graphs are nested one level deeper, under each movie title's
                    // DistanceGraphDTOs.
                    foreach (TitlesDTO lDto in tDto.DistanceGraphDTOs)
                    {
                        GraphController lController = new GraphController(this);
                        lDto.PropertyChanged += lController.lTdto_PropertyChanged;
                    }
                }
            }

            foreach (RoisDTO rDto in res.EnvelopeCollection)
            {
                foreach (TitlesDTO lDto in rDto.Titles)
                {
                    lDto.IsDrawn = false;
                    GraphController lController = new GraphController(this);
                    // Envelope titles use the envelope handler instead of lTdto_PropertyChanged.
                    lDto.PropertyChanged += lController.lTdtoEnvelope_PropertyChanged;
                }
            }
        }

        private void CommandBinding_CanExecute_1(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            TestWindow test = new TestWindow();
            test.Show();
        }

        /// <summary>
        /// Writes the chart as it is now laid out to an XPS file chosen by the user;
        /// FileMode.Create overwrites an existing file.
        /// </summary>
        private void CommandBinding_ExportXPS(object sender, ExecutedRoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.AddExtension = true;
            dlg.DefaultExt = ".xps";
            dlg.Filter = "XML Paper Specification (.xps)|*.xps";

            Nullable<bool> result = dlg.ShowDialog(this);

            if (result == true)
            {
                string fileName = dlg.FileName;

                //Make sure the chart is fully measured and arranged.
                Size totalSize = new Size(theChart.ActualWidth, theChart.ActualHeight);
                // Measure and Arrange at the chart's current size make sure its layout is complete
                // before the XPS writer reads it.
                theChart.Measure(totalSize);
                theChart.Arrange(new Rect(totalSize));

                Package package = Package.Open(fileName, FileMode.Create);
                XpsDocument doc = new XpsDocument(package);
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);
                writer.Write(theChart);
                // The document is closed before its package so its parts are written out first.
                doc.Close();
                package.Close();
            }
        }

        /// <summary>
        /// Enables an export command only when the chart holds at least one series.
        /// </summary>
        private void CommandBinding_CanExecute_Export(object sender, CanExecuteRoutedEventArgs e)
        {
            if (theChart.Series.Count > 0)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Renders the chart at 96 DPI to a PNG file chosen by the user, overwriting any file of
        /// that name.
        /// </summary>
        private void CommandBinding_ExportPNG(object sender, ExecutedRoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.AddExtension = true;
            dlg.DefaultExt = ".png";
            dlg.Filter = "Portable Network Graphics (.png)|*.png";

            Nullable<bool> result = dlg.ShowDialog(this);

            if (result == true)
            {
                string filename = dlg.FileName;

                Size totalSize = new Size(theChart.ActualWidth, theChart.ActualHeight);

                // At 96 DPI one bitmap pixel equals one device-independent unit; sizes are
                // truncated, so a chart 800.6 wide gives an 800 pixel image.
                RenderTargetBitmap bmp = new RenderTargetBitmap((Int32)totalSize.Width, (Int32)totalSize.Height, 96, 96, PixelFormats.Pbgra32);
                bmp.Render(theChart);

                using (FileStream stream = new FileStream(filename, FileMode.Create))
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bmp));
                    encoder.Save(stream);
                }
            }
        }

        /// <summary>
        /// Prints the chart rotated a quarter turn and stretched to fill the printable area, then
        /// restores the screen layout.
        /// </summary>
        private void CommandBinding_ExecutedPrint(object sender, ExecutedRoutedEventArgs e)
        {
            // Create the print dialog object and set options
            PrintDialog printDialog = new PrintDialog();            

            // Show the dialog and proceed with printing
            // based on user's choices.
            if (printDialog.ShowDialog() == true)
            {
                // The window content is hidden while it is re-laid out for the page, then shown
                // again at the end.
                LayoutRoot.Visibility = Visibility.Hidden;
                int padding = 0;

                double chartHeight = theChart.ActualHeight;
                double chartWidth = theChart.ActualWidth;

                // Page height loses 30 units. Padding is 0, so width is the full printable width.
                Size pageSize = new Size(printDialog.PrintableAreaWidth - padding * 2, printDialog.PrintableAreaHeight - (30));

                TransformGroup group = new TransformGroup();
                // After rotating by 90 the chart's height lies across the page and its width down
                // it, hence the swapped ratios in the scale below.
                group.Children.Add(new RotateTransform(90));
                // E.g. a 800 by 400 chart on an 816 by 1026 page scales by 816/400 = 2.04 across
                // and 1026/800 = 1.2825 down.
                group.Children.Add(new ScaleTransform(pageSize.Width / chartHeight, pageSize.Height / chartWidth));
                theChart.LayoutTransform = group;

                // Lays out the content at page size so the transformed chart is sized for printing
                // before PrintVisual.
                LayoutRoot.Measure(pageSize);
                LayoutRoot.Arrange(new Rect(padding, padding, pageSize.Width, pageSize.Height));

                // Print the visual using the print dialog                
                printDialog.PrintVisual(theChart, "PIPENET Graph");

                // Clearing the transform returns the chart to its normal on-screen layout.
                theChart.LayoutTransform = null;
                LayoutRoot.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Copies a 96 DPI bitmap of the chart, at its current size, to the clipboard.
        /// </summary>
        private void CommandBinding_ExecutedCopy(object sender, ExecutedRoutedEventArgs e)
        {
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)theChart.ActualWidth, (int)theChart.ActualHeight, 96d, 96d, PixelFormats.Pbgra32);
            bmp.Render(theChart);
            System.Windows.Clipboard.SetImage(bmp);
        }

        private static BitmapSource CaptureScreen(Visual target, double dpiX, double dpiY)
        {
            if (target == null)
            {
                return null;
            }

            Rect bounds = VisualTreeHelper.GetDescendantBounds(target);

            RenderTargetBitmap rtb = new RenderTargetBitmap((int)(bounds.Width * dpiX / 96.0),
                (int)(bounds.Height * dpiY / 96.0), dpiX, dpiY, PixelFormats.Pbgra32);

            DrawingVisual dVisual = new DrawingVisual();
            using (DrawingContext ctx = dVisual.RenderOpen())
            {
                VisualBrush visualBrush = new VisualBrush(target);
                ctx.DrawRectangle(visualBrush, null, new Rect(new Point(), bounds.Size));
            }

            rtb.Render(dVisual);

            return rtb;
        }

        /// <summary>
        /// Same as the PNG export, but encoded as JPEG.
        /// </summary>
        private void CommandBinding_ExecutedJPEG(object sender, ExecutedRoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.AddExtension = true;
            dlg.DefaultExt = ".jpeg";
            dlg.Filter = "Joint Photographic Experts Group (.jpeg)|*.jpeg";

            Nullable<bool> result = dlg.ShowDialog(this);

            if (result == true)
            {
                string filename = dlg.FileName;

                Size totalSize = new Size(theChart.ActualWidth, theChart.ActualHeight);

                RenderTargetBitmap bmp = new RenderTargetBitmap((Int32)totalSize.Width, (Int32)totalSize.Height, 96, 96, PixelFormats.Pbgra32);
                bmp.Render(theChart);

                using (FileStream stream = new FileStream(filename, FileMode.Create))
                {
                    JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bmp));
                    encoder.Save(stream);
                }
            }
        }

        /// <summary>
        /// Adds a new note to the canvas named "c1" inside the chart's template, where notes and
        /// arrows live.
        /// </summary>
        private void CommandBinding_CreateAnnotation(object sender, ExecutedRoutedEventArgs e)
        {
            Annotation annotation = new Annotation();
            // The style is looked up by the key "AnnotionStyle"; it must match the application
            // resource key exactly.
            annotation.Style = Application.Current.Resources["AnnotionStyle"] as Style;
            annotation.MouseDoubleClick += new MouseButtonEventHandler(Annotation_MouseDoubleClick);

            // GetChildrenByType searches the chart's visual tree, so the canvas is found only once
            // the chart template is applied.
            Canvas c1 = theChart.GetChildrenByType<Canvas>().Where(c => c.Name == "c1").SingleOrDefault();
            c1.Children.Add(annotation);
        }

        /// <summary>
        /// Removes every selected note from the "c1" canvas; arrows are left alone.
        /// </summary>
        private void CommandBinding_DeleteAnnotation(object sender, ExecutedRoutedEventArgs e)
        {
            Canvas c1 = theChart.GetChildrenByType<Canvas>().Where(c => c.Name == "c1").SingleOrDefault();
            List<UIElement> remove = new List<UIElement>();

            // Selected notes are collected first and removed after the loop, because removing from
            // Children while enumerating it throws.
            foreach (UIElement uie in c1.Children)
            {
                Annotation anno = uie as Annotation;
                if (anno != null)
                {
                    object propVal = uie.GetValue(System.Windows.Controls.Primitives.Selector.IsSelectedProperty);
                    bool isSelected = (bool)propVal;

                    if (isSelected)
                    {
                        remove.Add(anno);
                    }
                }
            }

            foreach (UIElement uie in remove)
            {
                c1.Children.Remove(uie);
            }
        }

        /// <summary>
        /// Shared by notes and arrows, using Selector's attached IsSelected to mark which ones the
        /// delete commands remove.
        /// </summary>
        private void Annotation_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click sets the clicked annotation or arrow to the opposite of its own
            // state.
            mSelected = !System.Windows.Controls.Primitives.Selector.GetIsSelected((Control)sender);
            System.Windows.Controls.Primitives.Selector.SetIsSelected((Control)sender, mSelected);            
            // Marking the event handled stops the double click from bubbling on to elements
            // further up.
            e.Handled = true;
        }

        /// <summary>
        /// Shows the selected title in the properties panel and reads its points on first
        /// selection.
        /// </summary>
        private void treeViewGraphs_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeView tv = sender as TreeView;
            TitlesDTO tDto = tv.SelectedItem as TitlesDTO;
            
            if(tDto != null)
            {
                // The properties panel edits the selected title directly through data binding.
                PropsGroup.DataContext = tDto;

                // Fetch data if none there
                if (tDto.XYData == null)
                {
                    // The file path is taken from the title's ROI back to the results that own it.
                    String file_path = tDto.RoisDTO.Results.FilePath;
                    var resultReader = new ResultReader.BO.ResultReader(file_path);
                    // An envelope's points are read from its own section, as its tick reads them.
                    if (tv == treeViewGraphsEnvelope)
                    {
                        resultReader.GetPointsForEnvelopeTitle(tDto);
                    }
                    else
                    {
                        resultReader.GetPointsForTitle(tDto);
                    }
                    // The tick that follows skips its own read, so it attaches the limit lines
                    // here, as distance graphs do.
                    tDto.isHighLowNotSet = true;
                }
            }
        }

        /// <summary>
        /// Ctrl-press starts a zoom selection; Alt-press steps each zoomed series back through its
        /// ZoomController.
        /// </summary>
        private void c1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                // The start point is in "c1" canvas coordinates, the same space as the mouse-up
                // and mouse-move positions.
                mStartPoint = e.GetPosition(sender as Canvas);

                Canvas c1 = theChart.GetChildrenByType<Canvas>().Where(c => c.Name == "c1").SingleOrDefault();
                Grid plotArea = theChart.GetChildrenByType<Grid>().Where(g => g.Name == "PlotArea").SingleOrDefault();

                // Only one rectangle is created per drag; a second Ctrl press before release keeps
                // the existing one.
                if (mZoomRect == null)
                {
                    mZoomRect = new System.Windows.Shapes.Rectangle();
                    c1.Children.Add(mZoomRect);

                    // The rectangle starts at the press X, spans the plot area's full height, and
                    // only its width changes while dragging.
                    Canvas.SetLeft(mZoomRect, mStartPoint.X);
                    Canvas.SetTop(mZoomRect, 0);
                    mZoomRect.Height = plotArea.ActualHeight;
                    mZoomRect.Opacity = 0.5;
                    mZoomRect.Fill = new SolidColorBrush(Colors.LightGray);

                    mZoomRect.Stroke = new SolidColorBrush(Colors.Gray);
                    mZoomRect.StrokeThickness = 2;
                }

                e.Handled = true;
            }
            else if (Keyboard.Modifiers == ModifierKeys.Alt)
            {                
                foreach (ISeries series in theChart.Series)
                {
                    LineSeries lineSeries = series as LineSeries;

                    // Zoom controller for series
                    ZoomController zCtrl = lineSeries.Tag as ZoomController;

                    if (zCtrl != null && zCtrl.IsZoomed())
                    {
                        // The series shows whatever items the controller's Pop returns.
                        lineSeries.ItemsSource = zCtrl.Pop();
                    }
                }
            }
        }

        /// <summary>
        /// Ctrl-release zooms each series between the dragged start and end X; the zoom rectangle
        /// is removed on every release, with or without Ctrl.
        /// </summary>
        private void c1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                mEndPoint = e.GetPosition(sender as Canvas);

                // Zooms each series independently, by point index rather than by data value.
                foreach (ISeries series in theChart.Series)
                {
                    LineSeries lineSeries = series as LineSeries;

                    if (lineSeries.Points != null)
                    {
                        // The first point at or right of each mouse X is chosen; the mouse X is
                        // compared directly with the series' point X values.
                        Point lp1 = lineSeries.Points.Where(p => p.X >= mStartPoint.X).ElementAtOrDefault(0);
                        Point rp2 = lineSeries.Points.Where(p => p.X >= mEndPoint.X).ElementAtOrDefault(0);

                        // When no point lies at or right of a mark, ElementAtOrDefault gives a
                        // default Point at (0,0), and IndexOf then finds that origin point if the
                        // series has one, otherwise -1.
                        int left = lineSeries.Points.IndexOf(lp1);
                        int right = lineSeries.Points.IndexOf(rp2);

                        // Zoom controller for series
                        ZoomController zCtrl = lineSeries.Tag as ZoomController;

                        if (zCtrl != null)
                        {
                            // A mark with no index leaves that series unzoomed.
                            if (left != -1 && right != -1)
                            {
                                lineSeries.ItemsSource = zCtrl.Zoom(left, right);
                            }
                        }
                    }                    
                }

                // Set the minimum and maximum x-axis values for each Plot Area for each series
                foreach (ISeries series in theChart.Series)
                {
                    // Axis ranges are set in a second pass, after every series already has its new
                    // items source.
                    LineSeries lineSeries = series as LineSeries;

                    if (lineSeries.Points != null)
                    {
                        // Zoom controller for series
                        ZoomController zCtrl = lineSeries.Tag as ZoomController;
                        if (zCtrl != null)
                        {
                            zCtrl.SetXMaxMin();
                        }
                    }
                }

                e.Handled = true;
            }

            // Cleanup runs regardless of modifiers, so releasing without Ctrl still removes any
            // rectangle and ends the drag.
            Canvas c1 = theChart.GetChildrenByType<Canvas>().Where(c => c.Name == "c1").SingleOrDefault();
            c1.Children.Remove(mZoomRect);
            mZoomRect = null;
            // Resetting to (0,0) makes c1_MouseMove stop resizing until the next Ctrl press.
            mStartPoint = new Point();
        }

        private int GetIndex(List<Point> points, Point p)
        {
            int result = 0;
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].X == p.X)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        // Stretches the zoom rectangle along the x-axis only.
        private void c1_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag that starts exactly at X = 0 cannot be told from no drag, so the rectangle is
            // not resized then.
            if (mStartPoint.X != 0 && Keyboard.Modifiers == ModifierKeys.Control)
            {
                Point point = e.GetPosition(sender as Canvas);
                double width = point.X - mStartPoint.X;

                // Dragging left of the start leaves the width at its last value, so the rectangle
                // never grows leftward.
                if (width >= 0)
                {
                    mZoomRect.Width = point.X - mStartPoint.X;
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds a new arrow to the "c1" canvas; double-clicking it toggles its selection like a
        /// note.
        /// </summary>
        private void CommandBinding_CreateArrow(object sender, ExecutedRoutedEventArgs e)
        {
            Arrow arrow = new Arrow();
            arrow.Style = Application.Current.Resources["ArrowStyle"] as Style;
            arrow.MouseDoubleClick += new MouseButtonEventHandler(Annotation_MouseDoubleClick);

            Canvas c1 = theChart.GetChildrenByType<Canvas>().Where(c => c.Name == "c1").SingleOrDefault();
            c1.Children.Add(arrow);
        }

        /// <summary>
        /// Removes every selected arrow, collecting them first for the same enumeration reason as
        /// the note delete.
        /// </summary>
        private void CommandBinding_DeleteArrow(object sender, ExecutedRoutedEventArgs e)
        {
            Canvas c1 = theChart.GetChildrenByType<Canvas>().Where(c => c.Name == "c1").SingleOrDefault();
            List<UIElement> removeArrows = new List<UIElement>();

            foreach (UIElement uie in c1.Children)
            {
                Arrow arrow = uie as Arrow;
                if (arrow != null)
                {
                    object propVal = uie.GetValue(System.Windows.Controls.Primitives.Selector.IsSelectedProperty);
                    bool isSelected = (bool)propVal;
                    
                    if (isSelected)
                    {
                        removeArrows.Add(arrow);
                    }
                }
            }

            foreach (UIElement uie in removeArrows)
            {
                c1.Children.Remove(uie);
            }
        }

        /// <summary>
        /// CanExecute starts false and becomes true if any arrow is selected.
        /// </summary>
        private void CommandBinding_CanExecute_DeleteArrow(object sender, CanExecuteRoutedEventArgs e)
        {
            Canvas c1 = theChart.GetChildrenByType<Canvas>().Where(c => c.Name == "c1").SingleOrDefault();

            foreach (UIElement uie in c1.Children)
            {
                Arrow arrow = uie as Arrow;
                if (arrow != null)
                {
                    object propVal = uie.GetValue(System.Windows.Controls.Primitives.Selector.IsSelectedProperty);
                    bool isSelected = (bool)propVal;
                    
                    if (isSelected)
                    {
                        e.CanExecute = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same check for notes; with none selected the delete command stays disabled.
        /// </summary>
        private void CommandBinding_CanExecute_DeleteAnnotation(object sender, CanExecuteRoutedEventArgs e)
        {
            Canvas c1 = theChart.GetChildrenByType<Canvas>().Where(c => c.Name == "c1").SingleOrDefault();

            foreach (UIElement uie in c1.Children)
            {
                Annotation anno = uie as Annotation;
                if (anno != null)
                {
                    object propVal = uie.GetValue(System.Windows.Controls.Primitives.Selector.IsSelectedProperty);
                    bool isSelected = (bool)propVal;

                    if (isSelected)
                    {
                        e.CanExecute = true;
                    }
                }
            }
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Opens a new movie window owned by this one each time the command runs.
        /// </summary>
        private void CommandBinding_ExecutedShowMovie(object sender, ExecutedRoutedEventArgs e)
        {
            MovieWindow movieWindow = new MovieWindow();
            movieWindow.Owner = this;
            if (!movieWindow.IsVisible)
            {
                movieWindow.Show();
            }
        }

        /// <summary>
        /// The movie command is enabled only while some loaded file has at least one movie ROI.
        /// </summary>
        private void CommandBinding_CanExecuteShowMovie(object sender, CanExecuteRoutedEventArgs e)
        {
            bool canShowMovie = false;
            
            foreach(ResultsDTO rDto in mGraphTree)
            {
                if (rDto.MovieRoisCollection != null && rDto.MovieRoisCollection.Count > 0)
                {
                    canShowMovie = true;
                    break;
                }
            }
            e.CanExecute = canShowMovie;
        }

        /// <summary>
        /// Opens a file by path with the wait cursor, as the Open command does after its dialog.
        /// </summary>
        internal void LoadFile(string filename)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // Open document
            openFile(filename);
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Hides the chart legend; nothing happens unless exactly one legend is found in the chart.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // The null test covers the handler running before the chart field is set.
            if (theChart != null)
            {
                List<Legend> legends = theChart.GetChildrenByType<Legend>();
                if (legends.Count == 1)
                {
                    legends[0].Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Shows the legend again, under the same single-legend rule.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (theChart != null)
            {
                List<Legend> legends = theChart.GetChildrenByType<Legend>();
                if (legends.Count == 1)
                {
                    legends[0].Visibility = Visibility.Visible;
                }
            }
        }
     }
}
