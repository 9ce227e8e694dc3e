/*
 * This code drives a WPF window that computes a spray density pattern with a Model and shows it
 * both as a 2D image and on a 3D vessel shape. The window can switch between density, outline and
 * combined views, overlay nozzle cones and an arrow, and copy, save or print the result. Generate
 * rebuilds the model and the Diagram bitmaps, then CreateVessel, the camera placement and Cones.
 * The view handlers reuse or recompute the stored bitmaps. Handlers that read model rely on
 * Generate having run, which first happens once the content is rendered. ResolutionFromInt turns
 * one integer resolution into an image size for each vessel type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Drawing;
using System.Drawing.Imaging;

namespace SprayDiagram
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Shared by Generate and the view handlers; it is null if the "diagram" resource is
        /// missing or is not a Diagram, which is why several handlers test it.
        /// </summary>
        Diagram diagram;
        Window1.UpdateProgressBarDelegate up;//delegate for updating the progress bar asynchronously
        //the value in the flow density text box is saved when NFPA flow rates are used
        FlowDensity userDefinedFlowRate;
        /// <summary>
        /// Replaced on every Generate, so the mouse readout, saving, cones and edge detection all
        /// use the latest calculation's pixels and spray pattern.
        /// </summary>
        Model model;

        public Window1()
        {
            // Must come first, because the following lines read named elements that
            // InitializeComponent creates.
            InitializeComponent();
            //create and set the progress bar update delegate
            up = new Window1.UpdateProgressBarDelegate(progressBar.SetValue);
            //link camera direction with user input for panning
            PoV pov = new PoV();
            pov.EventSource = this.OTT;
            camera.Transform = pov.Transform;
            //try to link diagram with the diagram resource
            diagram = (this.Resources["diagram"] as Diagram);
        }

        /// <summary>
        /// copies diagram to clipboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                Clipboard.SetImage(diagram.BitmapSource);
            }
        }

        /// <summary>
        /// if settings are valid, generates and displays the
        /// spray pattern based on initial XML file settings and
        /// various settings in the sidebar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void start_Click(object sender, RoutedEventArgs e)
        {
            if (Settings.CheckSettings())
            {
                Generate();
            }
            else
            {
                MessageBox.Show("Invalid settings");
            }
        }

        /// <summary>
        /// Starts generation and displays the spray pattern
        /// </summary>
        private void Generate()
        {
            // A fresh Model per run, so results and progress subscriptions from an earlier run are
            // not reused.
            model = new Model();
            //set the progress bar value
            progressBar.Value = 0.0;

            //set the delegate to be notified with respect to progress
            model.CalculationProgressed += new ProgressEventHandler(model_CalculationProgressed);

            // The critical flow density is passed in SI units, and the colours are read from
            // Settings at the moment of the call, so colour choices take effect only on the next
            // Generate.
            model.CreateSprayPattern(true, 0, Settings.GetSettings.CriticalFlowDensity.SIValue, Settings.GetSettings.FlowColour, Settings.GetSettings.WarningColour);
            // Density keeps the raw pattern; the outline views are derived from it and never draw
            // on it directly.
            diagram.Density = model.SprayPattern.Image;
            if (densityRadio.IsChecked == true)
            {
                diagram.Bitmap = diagram.Density;
                // The earlier pattern's outlines are dropped, so the outline views recompute.
                diagram.Outline = null;
                diagram.DensityOutline = null;
            }
            else
            {
                // The first filter pass yields a standalone outline. The second draws onto a clone
                // of Density, so Density stays unchanged for later switches back to the density
                // view.
                SobelFilter newSF = new SobelFilter(model.Vessel.pixels, Settings.GetSettings.Sensitivity);
                newSF.ApplyGradFilter();
                diagram.Outline = newSF.Result;
                diagram.DensityOutline = (Bitmap)diagram.Density.Clone();
                newSF.ApplyGradFilter(0, diagram.DensityOutline);
                if (bothRadio.IsChecked == true)
                {
                    diagram.Bitmap = diagram.DensityOutline;
                }
                else if (outlineRadio.IsChecked == true)
                {
                    diagram.Bitmap = diagram.Outline;
                }
            }
            // The spray pattern's image is set to the shown bitmap, so the vessel shape built next
            // and any saved file match the current view.
            model.SprayPattern.Image = diagram.Bitmap;
            this.PatternImage.Source = diagram.BitmapSource;
            CreateVessel();

            // Reads the shape that CreateVessel added as the first child. The distance fits the
            // shape's Z extent to the view height: with SizeZ 10, SizeX 4, an 800x600 view and a
            // 45° field of view, 5·1.333/tan(22.5°) ≈ 16.1, plus 2 gives a camera at about 18.1 on
            // the X axis.
            Rect3D pattern = (diagram3D.Children[0] as ModelVisual3D).Content.Bounds;
            double posDist = 0.5 * pattern.SizeZ * this.m3DView.ActualWidth / this.m3DView.ActualHeight 
                / Math.Tan(0.5 * camera.FieldOfView * Math.PI / 180.0) + 0.5 * pattern.SizeX;
            camera.Position = new Point3D(posDist, 0, 0);

            // Cones are rebuilt because their length depends on the new model's ConeCoverLength.
            Cones();
        }

        /// <summary>
        /// Attempts to create the appropriate vessel shape given the XML & vesseltype settings.
        /// </summary>
        private void CreateVessel()
        {
            // Does nothing before the first Generate, when model is still null.
            if (model != null)
            {
                int quality = Settings.GetSettings.Quality;
                // Cleared first so that only one shape exists; Generate, Arrow and the reset-view
                // handler read it as Children[0].
                this.diagram3D.Children.Clear();
                // Dimensions are read by index for each vessel type, and quality is passed on to
                // the shape constructors, doubled for some arguments. An unknown type adds no
                // shape.
                switch (XMLFile.Instance.VesselType)
                {
                    case VesselTypeEnum.Type.SPHERE:
                        diagram3D.Children.Add(new Sphere(0.5 * XMLFile.Instance.VesselDimensions[0], quality, 2 * quality, model.SprayPattern));
                        break;
                    case VesselTypeEnum.Type.VERTICAL_CYLINDER:
                        diagram3D.Children.Add(new VerticalCylinder(0.5 * XMLFile.Instance.VesselDimensions[1], XMLFile.Instance.VesselDimensions[0], 2 * quality, 1, model.SprayPattern));
                        break;
                    case VesselTypeEnum.Type.HORIZONTAL_CYLINDER:
                        diagram3D.Children.Add(new HorizontalCylinder(0.5 * XMLFile.Instance.VesselDimensions[1], XMLFile.Instance.VesselDimensions[0], 2 * quality, 1, model.SprayPattern));
                        break;
                    case VesselTypeEnum.Type.RECTANGULAR_AREA:
                        diagram3D.Children.Add(new RectangularArea(XMLFile.Instance.VesselDimensions[0], XMLFile.Instance.VesselDimensions[1], XMLFile.Instance.VesselDimensions[2], model.SprayPattern));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Event fired by model to inform when calculation progress has been made
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void model_CalculationProgressed(object sender, CalculationEventArgs e)
        {
            // The argument array is built before Invoke, so += has already advanced Value by one
            // when the delegate sets it. The wait happens at Background priority. Each event adds
            // exactly one, so the reset below fires only if the number of events reaches the bar's
            // Maximum.
            this.Dispatcher.Invoke(this.up, System.Windows.Threading.DispatcherPriority.Background, new object[] { System.Windows.Controls.Primitives.RangeBase.ValueProperty, this.progressBar.Value += 1 });
            if (progressBar.Value == progressBar.Maximum)
            {
                progressBar.Value = 0.0;
                progressText.Text = "Ready";
            }
            else
            {
                // e.percent is formatted as a percentage with two decimals, for example 0.4567
                // becomes about "45.67 %", depending on culture.
                progressText.Text = "Calculating flow: "+ string.Format("{0:p2}", e.percent);
            }
        }

        /// <summary>
        /// saves diagram to a chosen folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.DefaultExt = ".png";
                saveFileDialog.FileName = "";
                // FilterIndex is 1-based in the order of this filter string: PNG is 1, BMP is 2
                // and JPEG is 3.
                saveFileDialog.Filter = "PNG image (.png)|*.png|Bitmap images (.bmp)|*.bmp|JPEG images (.jpg)|*.jpg";
                saveFileDialog.ShowDialog();
                // FileName was set to empty before the dialog, so a cancelled dialog leaves it
                // empty and nothing is written.
                if (saveFileDialog.FileName != "")
                {
                    System.IO.FileStream fs = (System.IO.FileStream)saveFileDialog.OpenFile();
                    switch (saveFileDialog.FilterIndex)
                    {
                        case 1:
                            // Saves the spray pattern's image, which Generate and the view
                            // handlers keep equal to the bitmap on screen.
                            model.SprayPattern.Image.Save(fs, ImageFormat.Png);
                            break;
                        case 2:
                            model.SprayPattern.Image.Save(fs, ImageFormat.Bmp);
                            break;
                        case 3:
                            model.SprayPattern.Image.Save(fs, ImageFormat.Jpeg);
                            break;
                    }
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds every cone on each call. When the box is unchecked the cones are cleared, and
        /// when IsChecked is null they are left as they are. Cone length is the ConeLength setting
        /// scaled by the model's ConeCoverLength.
        /// </summary>
        private void Cones()
        {
            if (conesCheckBox.IsChecked == true && diagram != null)
            {
                this.nozzles3D.Children.Clear();
                // The RGB of the cone colour setting is combined with the separate Alpha setting
                // into a WPF colour.
                byte R = Settings.GetSettings.ConeColour.R, G = Settings.GetSettings.ConeColour.G, B = Settings.GetSettings.ConeColour.B;
                System.Windows.Media.Color virtualNozzleColour = System.Windows.Media.Color.FromArgb(Settings.GetSettings.Alpha, R, G, B);
                foreach (Nozzle n in XMLFile.Instance.NozzleList)
                {
                    Vector3D pos = new Vector3D();
                    pos.X = n.Position.x;
                    pos.Y = n.Position.y;
                    pos.Z = n.Position.z;
                    
                    // The fourth argument is the point on the vessel's centre, axis or base plane
                    // level with the nozzle: the origin for a sphere, (0,0,z) for a vertical
                    // cylinder, (0,y,0) for a horizontal cylinder and (x,y,0) for a rectangular
                    // area.
                    switch (XMLFile.Instance.VesselType)
                    {
                        case VesselTypeEnum.Type.SPHERE:
                            this.nozzles3D.Children.Add(new Cone(Settings.GetSettings.ConeLength * model.ConeCoverLength, Nozzle.SprayAngle, pos, new Vector3D(0, 0, 0), virtualNozzleColour));
                            break;
                        case VesselTypeEnum.Type.VERTICAL_CYLINDER:
                            this.nozzles3D.Children.Add(new Cone(Settings.GetSettings.ConeLength * model.ConeCoverLength, Nozzle.SprayAngle, pos, new Vector3D(0, 0, pos.Z), virtualNozzleColour));
                            break;
                        case VesselTypeEnum.Type.HORIZONTAL_CYLINDER:
                            this.nozzles3D.Children.Add(new Cone(Settings.GetSettings.ConeLength * model.ConeCoverLength, Nozzle.SprayAngle, pos, new Vector3D(0, pos.Y, 0), virtualNozzleColour));
                            break;
                        case VesselTypeEnum.Type.RECTANGULAR_AREA:
                            this.nozzles3D.Children.Add(new Cone(Settings.GetSettings.ConeLength * model.ConeCoverLength, Nozzle.SprayAngle, pos, new Vector3D(pos.X, pos.Y, 0), virtualNozzleColour));
                            break;
                    }
                }
            }
            else if (conesCheckBox.IsChecked == false)
            {
                this.nozzles3D.Children.Clear();
            }
        }

        /// <summary>
        /// Clears the arrow and, when checked, redraws it from the current shape's Z size. For
        /// SizeZ 10 the length is 8: the cylinder gets 0.08 and 8, and the cone has length 0.8 and
        /// sits at z = 4.8. The whole arrow is then lifted by 4. Both parts are translucent black
        /// with alpha 75.
        /// </summary>
        private void Arrow()
        {
            arrow.Children.Clear();
            if (this.arrowCheckBox.IsChecked == true)
            {
                double vecLength = 0.8 * (diagram3D.Children[0] as ModelVisual3D).Content.Bounds.SizeZ;
                this.arrow.Children.Add(new VerticalCylinder(vecLength / 100.0, vecLength, 6, 1, System.Windows.Media.Color.FromArgb(75, 0, 0, 0)));
                this.arrow.Children.Add(new Cone(vecLength / 10.0, Math.PI / 5.0, new Vector3D(0, 0, vecLength / 2.0 + vecLength / 10.0), new Vector3D(0, 0, 0), System.Windows.Media.Color.FromArgb(75, 0, 0, 0)));
                this.arrow.Transform = new TranslateTransform3D(0, 0, vecLength / 2.0);
            }
        }

        private void conesCheckBox_Click(object sender, RoutedEventArgs e)
        {
            Cones();
        }

        /// <summary>
        /// The chosen colour is only stored; it is used the next time Generate passes it to
        /// CreateSprayPattern.
        /// </summary>
        private void colourButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog Cd = new System.Windows.Forms.ColorDialog();
            if (Cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Settings.GetSettings.FlowColour = Cd.Color;
            }
        }

        private void warnColourButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog Cd = new System.Windows.Forms.ColorDialog();
            if (Cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Settings.GetSettings.WarningColour = Cd.Color;
            }
        }

        /// <summary>
        /// The first pattern is built here, after layout, so the ActualWidth and ActualHeight used
        /// for the camera distance are already set.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            Generate();
        }

        private void NFPA_Checked(object sender, RoutedEventArgs e)
        {
            // The current value is saved before NFPA replaces it, so the user-defined radio can
            // put it back.
            userDefinedFlowRate = Settings.GetSettings.CriticalFlowDensity;
            Settings.GetSettings.CriticalFlowDensity = Model.NFPA;
        }

        private void UserDefinedRadio_Checked(object sender, RoutedEventArgs e)
        {
            Settings.GetSettings.CriticalFlowDensity = userDefinedFlowRate;
        }

        /// <summary>
        /// Rebuilds the cones so they reflect the current settings.
        /// </summary>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Cones();
        }

        private void PatternImage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tt.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;

            System.Windows.Point mousePos = e.GetPosition(sender as System.Windows.IInputElement);
            tt.HorizontalOffset = mousePos.X + 15;
            tt.VerticalOffset = mousePos.Y + 15;

            FlowDensity density;
            // Scales the cursor position from displayed size to the pattern's grid size. With a
            // 400x200 resolution shown at 800x400, a cursor at (300,150) gives column 150 and row
            // 75.
            int row = (int)(mousePos.Y * Settings.GetSettings.Resolution.Height / this.PatternImage.ActualHeight);
            int column = (int)(mousePos.X * Settings.GetSettings.Resolution.Width / this.PatternImage.ActualWidth);

            // Positions beyond the vessel's pixel grid show a density of zero.
            if (row < model.Vessel.pixels.Count && column < model.Vessel.pixels[row].Count)
            {
                density = new FlowDensity(model.Vessel.pixels[row][column].FlowDensity);
            }
            else
            {
                density = new FlowDensity(0);
            }
            // Converted to user units and formatted with the XML file's decimal format and unit
            // label.
            string stringValue = density.UserUnitsValue.ToString(XMLFile.Instance.DecimalFormat);
            tt.Content = stringValue + " " + XMLFile.Instance.Unit;
        }

        /// <summary>
        /// Rebuilds the shape and cones with the current Quality without recalculating the pattern.
        /// </summary>
        private void refreshQuality_Click(object sender, RoutedEventArgs e)
        {
            CreateVessel();
            Cones();
        }

        private void densityRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                // Shows the stored density bitmap and rebuilds the shape so it carries the same
                // image.
                diagram.Bitmap = diagram.Density;
                model.SprayPattern.Image = diagram.Bitmap;
                this.PatternImage.Source = diagram.BitmapSource;
                CreateVessel();
            }
        }

        private void outlineRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                // The stored outline is reused only if it exists and matches the current bitmap
                // size. Otherwise it is recomputed, for example after Generate in density view
                // cleared it.
                if (diagram.Outline != null && diagram.Bitmap.Size == diagram.Outline.Size)
                {
                    diagram.Bitmap = diagram.Outline;
                    model.SprayPattern.Image = diagram.Bitmap;
                    this.PatternImage.Source = diagram.BitmapSource;
                    CreateVessel();
                }
                else
                {
                    refreshEdgeDetection();
                }
            }
        }

        private void bothRadio_Checked(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                // The same reuse test as the outline view, applied to the combined bitmap.
                if (diagram.DensityOutline != null && diagram.Bitmap.Size == diagram.DensityOutline.Size)
                {
                    diagram.Bitmap = diagram.DensityOutline;
                    model.SprayPattern.Image = diagram.Bitmap;
                    this.PatternImage.Source = diagram.BitmapSource;
                    CreateVessel();
                }
                else
                {
                    refreshEdgeDetection();
                }
            }
        }

        private void printButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
            if (this.PatternImage.Source != null)
            {
                if (printDialog.ShowDialog() == true)
                {
                    DrawingVisual drawingVisual = new DrawingVisual();
                    using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                    {
                        // The aspect ratio comes from the Resolution setting rather than from the
                        // bitmap itself.
                        double bitmapRatio = (double)Settings.GetSettings.Resolution.Width / Settings.GetSettings.Resolution.Height;
                        double printRatio = printDialog.PrintableAreaWidth / printDialog.PrintableAreaHeight;
                        
                        //if image is proportionally landscape
                        if (printRatio > bitmapRatio)
                        {
                            double imageHeight = printDialog.PrintableAreaHeight * 0.9;
                            double imageWidth = imageHeight * bitmapRatio;
                            double xOffset = 0.5 * (printDialog.PrintableAreaWidth - imageWidth);
                            double yOffset = 0.5 * (printDialog.PrintableAreaHeight - imageHeight);
                            drawingContext.DrawImage(diagram.BitmapSource, new Rect(xOffset, yOffset, imageWidth, imageHeight));
                        }
                        else
                        {
                            // Otherwise the image is rotated 90° about the page centre, with its
                            // width set to 75% of the printable height. For 800x1100 and ratio 2
                            // it is 825x412.5 at (-12.5,343.75). Its centre is (400,550), the page
                            // centre, so after rotation it stands upright and centred.
                            double imageWidth = printDialog.PrintableAreaHeight * 0.75;
                            double imageHeight = imageWidth / bitmapRatio;
                            double xOffset = 0.5 * (printDialog.PrintableAreaWidth - imageWidth);
                            double yOffset = 0.5 * (printDialog.PrintableAreaHeight - imageHeight);
                            //rotate the image
                            drawingContext.PushTransform(new RotateTransform(90.0, 0.5*printDialog.PrintableAreaWidth, 0.5 * printDialog.PrintableAreaHeight));

                            drawingContext.DrawImage(diagram.BitmapSource, new Rect(xOffset, yOffset, imageWidth, imageHeight));
                        }

                    }
                    printDialog.PrintVisual(drawingVisual, "Spray Pattern");
                }
            }
        }

        private void arrowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            Arrow();
        }

        private void resetViewButton_Click(object sender, RoutedEventArgs e)
        {
            // A new PoV drops the rotation built up by user input, and the camera distance uses
            // the same fit as Generate.
            PoV pov = new PoV();
            pov.EventSource = this.OTT;
            camera.Transform = pov.Transform;
            Rect3D rectangle = (diagram3D.Children[0] as ModelVisual3D).Content.Bounds;
            double posDist = 0.5 * rectangle.SizeZ * this.m3DView.ActualWidth / this.m3DView.ActualHeight
                / Math.Tan(0.5 * camera.FieldOfView * Math.PI / 180.0) + 0.5 * rectangle.SizeX;
            camera.Position = new Point3D(posDist, 0, 0);
        }

        private void refreshSensitivity_Click(object sender, RoutedEventArgs e)
        {
            refreshEdgeDetection();
        }

        /// <summary>
        /// Recomputes both outline bitmaps from the current model at the current Sensitivity, then
        /// shows the view chosen by the radio buttons. It needs model and diagram.Density from an
        /// earlier Generate.
        /// </summary>
        private void refreshEdgeDetection()
        {
            SobelFilter newSF = new SobelFilter(model.Vessel.pixels, Settings.GetSettings.Sensitivity);
            newSF.ApplyGradFilter();
            diagram.Outline = newSF.Result;
            // Clone keeps the edge drawing off Density.
            diagram.DensityOutline = (Bitmap)diagram.Density.Clone();
            newSF.ApplyGradFilter(0, diagram.DensityOutline);
            if (bothRadio.IsChecked == true)
            {
                diagram.Bitmap = diagram.DensityOutline;
            }
            else if (densityRadio.IsChecked == true)
            {
                diagram.Bitmap = diagram.Density;
            }
            else if (outlineRadio.IsChecked == true)
            {
                diagram.Bitmap = diagram.Outline;
            }
            model.SprayPattern.Image = diagram.Bitmap;
            this.PatternImage.Source = diagram.BitmapSource;
            CreateVessel();
        }

        private void coneColourButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog Cd = new System.Windows.Forms.ColorDialog();
            if (Cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Settings.GetSettings.ConeColour = Cd.Color;
            }
            // Called even when the dialog is cancelled, so the cones are redrawn with the
            // unchanged colour.
            Cones();
        }

        //delegate used to set the progress bar value through the dispatcher
        private delegate void UpdateProgressBarDelegate(DependencyProperty dp, object value);
    }

    //if sphere: resolution -> resolution, 2 * resolution
    //if cylinder: minimise
    //if rectangle: diameter -> min(diameter, Xt), proportionate diameter
    internal static class ResolutionFromInt
    {
        /// <summary>
        /// Maps one integer resolution to a width and height for the vessel type. A sphere gives 2r
        /// x r. Cylinders use p = π·dim[1]/dim[0]: dims [2,3] give p ≈ 4.712, so resolution 100
        /// gives 471x100 for a vertical cylinder and 100x471 for a horizontal one. A rectangle uses
        /// p = dim[1]/dim[0]: dims 20 and 10 give p = 0.5, so 200x100. An unknown type gives 4x4.
        /// </summary>
        public static System.Drawing.Size Get(int resolution)
        {
            switch (XMLFile.Instance.VesselType)
            {
                case VesselTypeEnum.Type.SPHERE:
                    return new System.Drawing.Size(2 * resolution, resolution);
                case VesselTypeEnum.Type.VERTICAL_CYLINDER:
                    {
                        double diameter = XMLFile.Instance.VesselDimensions[0];
                        double length = XMLFile.Instance.VesselDimensions[1];
                        int xSize;
                        int ySize;
                        double proportion = Math.PI * length / diameter;
                        // When p is at most 1 the other axis is scaled by 1/p instead, so the
                        // resolution stays on the shorter side.
                        if (proportion > 1)
                        {

                            ySize = resolution;
                            xSize =(int)Math.Round(proportion * resolution);
                        }
                        else
                        {
                            xSize = resolution;
                            ySize = (int)Math.Round(resolution / proportion);
                        }
                        return new System.Drawing.Size(xSize, ySize);
                    }
                case VesselTypeEnum.Type.HORIZONTAL_CYLINDER:
                     {
                        double diameter = XMLFile.Instance.VesselDimensions[0];
                        double length = XMLFile.Instance.VesselDimensions[1];
                        int xSize;
                        int ySize;
                        double proportion = Math.PI * length / diameter;
                        if (proportion > 1)
                        {

                            xSize = resolution;
                            ySize = (int)Math.Round(proportion * resolution);
                        }
                        else
                        {
                            ySize = resolution;
                            xSize = (int)Math.Round(resolution / proportion);
                        }
                        return new System.Drawing.Size(xSize, ySize);
                    }
                case VesselTypeEnum.Type.RECTANGULAR_AREA:
                    {
                        double xSize = XMLFile.Instance.VesselDimensions[0];
                        double ySize = XMLFile.Instance.VesselDimensions[1];

                        int height;
                        int width;
                        double proportion = ySize / xSize;
                        if (proportion > 1)
                        {

                            width = resolution;
                            height = (int)Math.Round(proportion * resolution);
                        }
                        else
                        {
                            height = resolution;
                            width = (int)Math.Round(resolution / proportion);
                        }
                        return new System.Drawing.Size(width, height);
                    }
                default:
                    return new System.Drawing.Size(4, 4);
            }
        }
    }

    #region results
    /// <summary>
    /// Provides the PropertyChanged plumbing only; it declares no properties that raise it.
    /// </summary>
    internal class Results : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The null test avoids raising the event when nothing has subscribed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        #endregion
    }
    #endregion

    #region Diagram
    /// <summary>
    /// Holds the density, outline and combined bitmaps plus the one currently shown. Setting Bitmap
    /// regenerates BitmapSource, and both raise PropertyChanged so listeners on the window resource
    /// see the change.
    /// </summary>
    public class Diagram : INotifyPropertyChanged
    {
        BitmapSource bitmapSource;
        public BitmapSource BitmapSource
        {
            get
            {
                return this.bitmapSource;
            }
            set
            {
                // Reference comparison, so assigning the same instance raises no notification.
                if (this.bitmapSource != value)
                {
                    this.bitmapSource = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("BitmapSource"));
                }
            }
        }

        System.Drawing.Bitmap bitmap;
        public System.Drawing.Bitmap Bitmap
        {
            get
            {
                return this.bitmap;
            }
            set
            {
                // Assigning the bitmap already held does nothing, so BitmapSource is rebuilt only
                // for a different Bitmap instance.
                if (this.bitmap != value)
                {
                    this.bitmap = value;
                    // Converts the GDI+ bitmap into a WPF BitmapSource through an HBITMAP, which
                    // is copied and then deleted. The BitmapSource setter then raises its own
                    // change notification.
                    IntPtr hBitmap = bitmap.GetHbitmap();
                    this.BitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    // GetHbitmap creates a GDI object that the caller must release; without
                    // DeleteObject each assignment would leave one behind.
                    DeleteObject(hBitmap);
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Bitmap"));
                }
            }
        }
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Plain storage filled by Window1. Bitmap refers to one of these three, or to a bitmap set
        /// directly.
        /// </summary>
        public System.Drawing.Bitmap Density { get; set; }
        public System.Drawing.Bitmap Outline { get; set; }
        public System.Drawing.Bitmap DensityOutline { get; set; }

        public Diagram() { }

        public Diagram(BitmapSource bitmapSource)
        {
            this.BitmapSource = bitmapSource;
        }

        /// <summary>
        /// Goes through the Bitmap setter, so BitmapSource is built and notifications raised at
        /// construction.
        /// </summary>
        public Diagram(System.Drawing.Bitmap bitmap)
        {
            this.Bitmap = bitmap;
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }
        #endregion
    }
    #endregion
}
