namespace SprayDiagram
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Controls;
    using System.Windows;

    /// <summary>
    /// Class holding all functionality that will generate a spray pattern.
    /// </summary>
    internal class Model
    {
        #region Private Fields

        private Vessel vessel;

        public Vessel Vessel
        {
            get { return this.vessel; }
        }

        /// <summary>
        /// Subscribe to this event to track the progress of the spray
        /// calculation.  Only useful for a vessel with a large resolution.
        /// </summary>
        public event ProgressEventHandler CalculationProgressed;

        private double maxFlow;

        private double minFlow;

        /// <summary>
        /// Distance from the centre of an nozzle to the vessels surface.
        /// This is usually the radius of the vessel.
        /// </summary>
        private double nozzleToVessel;

        /// <summary>
        /// The length the nozzle spray will cover on the surface of the vessel.
        /// These would be the same if the nozzle is directly above/below
        /// the vessels centre.
        /// </summary>
        private double coneCoverLength;

        /// <summary>
        /// The direct distance from an nozzle to the vessel surface.  This is
        /// not relevant we one nozzle and a cube but all other circumstances it
        /// is useful.
        /// </summary>
        private double nozzleDistance;

        private double critFlow;

        private SprayBitmap sprayPattern;

        #endregion Private Fields

        #region Public Properties

        public double MaxFlow
        {
            get { return this.maxFlow; }
        }

        public double MinFlow
        {
            get { return this.minFlow; }
        }

        public double NozzleToVessel
        {
            get { return this.nozzleToVessel; }
        }

        public double ConeCoverLength
        {
            get { return this.coneCoverLength; }
        }

        public double NozzleDistance
        {
            get { return this.nozzleDistance; }
        }

        public double CritFlow
        {
            get { return this.critFlow; }
        }

        public SprayBitmap SprayPattern
        {
            get { return this.sprayPattern; }
        }

        #endregion Public Properties

        #region Private Methods

        private void ProgressCalculation(CalculationEventArgs e)
        {
            if (this.CalculationProgressed != null)
            {
                this.CalculationProgressed(this, e);
            }
        }

        private delegate void UpdateProgressBarDelegate(DependencyProperty dp, Object value);


        #endregion Private Methods

        #region Public Constructors

        /// <summary>
        /// Sets all the required fields for the scene manager to be displayed
        /// in the get by other classes. Parameters are read from the xml within
        /// the native functions.
        /// </summary>
        public Model()
        {
            double height;

            #region Create Vessel

            /*
             * Read in the correct type of vessel from the xml configuration
             * data and create one in the class scope such as an sphere.
             */
            double radius = 0.0;

            // Dimension order depends on the type: sphere [radius], cylinders [height, radius],
            // flat area [length, width, height].
            switch (XMLFile.Instance.VesselType)
            {
                case VesselTypeEnum.Type.SPHERE:
                    radius = XMLFile.Instance.VesselDimensions[0];
                    this.vessel = new SphericalVessel(
                        radius,
                        Settings.GetSettings.Resolution);
                    // Only the first nozzle sets nozzleDistance, so the cover values below
                    // describe that nozzle alone.
                    this.nozzleDistance = XMLFile.Instance.NozzleList[0].Position.Length;
                    break;
                case VesselTypeEnum.Type.VERTICAL_CYLINDER:
                    height = XMLFile.Instance.VesselDimensions[0];
                    radius = XMLFile.Instance.VesselDimensions[1];
                    this.vessel = new VerticalCylindricalVessel(
                        radius,
                        height,
                        Settings.GetSettings.Resolution);
                    var verticalCylindricalVector = XMLFile.Instance.NozzleList[0].Position - c3.CylindricalPolar(0.0, 0.0, XMLFile.Instance.NozzleList[0].Position.z);
                    this.nozzleDistance = verticalCylindricalVector.Length;
                    break;
                case VesselTypeEnum.Type.HORIZONTAL_CYLINDER:
                    height = XMLFile.Instance.VesselDimensions[0];
                    radius = XMLFile.Instance.VesselDimensions[1];
                    this.vessel = new HorizontalCylindricalVessel(
                        radius,
                        height,
                        Settings.GetSettings.Resolution);
                    var horizontalCylindricalVector = XMLFile.Instance.NozzleList[0].Position - c3.HorizontalCylindricalPolar(0.0, 0.0, XMLFile.Instance.NozzleList[0].Position.y);
                    this.nozzleDistance = horizontalCylindricalVector.Length;
                    break;
                case VesselTypeEnum.Type.RECTANGULAR_AREA:
                    var length= XMLFile.Instance.VesselDimensions[0];
                    var width= XMLFile.Instance.VesselDimensions[1];
                    height = XMLFile.Instance.VesselDimensions[2];
                    this.vessel = new RectangularAreaVessel(
                        length,
                        width,
                        height,
                        Settings.GetSettings.Resolution);
                    // For a flat area the distance is the nozzle's height above the floor at
                    // z = −height/2.
                    this.nozzleDistance = XMLFile.Instance.NozzleList[0].Position.z + 0.5 * height;
                    break;
            }
            #endregion Create Vessel

            double radial;

            #region Other Calculations

            if (XMLFile.Instance.VesselType != VesselTypeEnum.Type.RECTANGULAR_AREA)
            {
                // The geometry below uses half of the value read as radius.
                radial = 0.5 * radius;

                this.nozzleToVessel = this.nozzleDistance - radial;

                // Worked example with nozzleDistance 1.5, radial 1 and SprayAngle π/3: 0.5 × 1.5 =
                // 0.75, asin gives 0.848, minus 0.524 leaves 0.324 rad. Then coneCoverLength = 0.5
                // + 1 × (1 − 0.948) ≈ 0.552.
                var coverAngle = Math.Sin(0.5 * Nozzle.SprayAngle) * this.nozzleDistance / radial;

                // A ratio of 1 or more is outside the domain of asin, so the acos branch is used
                // instead.
                if (coverAngle < 1.0)
                {
                    coverAngle = Math.Asin(coverAngle) - 0.5 * Nozzle.SprayAngle;
                        // in the range asin( -½π …½π ) radians
                }
                else
                {
                    coverAngle = Math.Acos(radial / this.nozzleDistance); // in the range acos( 0…π ) radians
                }

                this.coneCoverLength = this.nozzleToVessel + radial * (1.0 - Math.Cos(coverAngle));
            }
            else
            {
                this.nozzleToVessel = this.nozzleDistance;
                this.coneCoverLength = this.nozzleToVessel;
            }

            #endregion Other Calculations

            this.sprayPattern = new SprayBitmap(
                Settings.GetSettings.Resolution, ImageFormat.Bmp);

            // CreateSprayPattern adds onto pixel densities and maxFlow without resetting them, so
            // a second call on the same Model adds to the earlier totals.
            this.maxFlow = 0;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Makes the calculations for the flow from the nozzles and adds
        /// multiple spray patterns together.  This also gets the maximum
        /// flow density which is used to normalise the bitmap.
        /// </summary>
        /// <param name="density"></param>
        /// <param name="outline"></param>
        /// <param name="critDensity"></param>
        /// <param name="flow"></param>
        /// <param name="warn"></param>
        public void CreateSprayPattern(bool density, int outline, double critDensity, Color flow, Color warn)
        {
            var count = 0;
            // Progress is reported once per row in the flow pass and once per row in the colouring
            // pass. The shared count therefore ends at twice the height, which gives a fraction of
            // 1.
            Settings.GetSettings.Iterations = 2 * this.sprayPattern.Resolution.Height;

            this.critFlow = critDensity;
            // minFlow is seeded below with pixel [0][0]'s own total. Starting from 0, only a
            // negative total could ever lower it.
            this.minFlow = 0;

            foreach (var nozzle in XMLFile.Instance.NozzleList)
            {
                // This is the same per-nozzle sum as the main loop, applied to the first pixel
                // only.
                if (vessel.CanHit(vessel.pixels[0][0], nozzle))
                {
                    var testNozzleVector = nozzle.Position - vessel.pixels[0][0].Position;
                    this.minFlow += testNozzleVector.CosTheta(vessel.pixels[0][0].Normal) *
                                    nozzle.FlowDensity(testNozzleVector.Length);
                }
            }

            for (int y = 0; y < vessel.pixels.Count; y++)
            {
                for (int x = 0; x < vessel.pixels[y].Count; x++)
                {
                    // Distance from each pixel to nozzle
                    foreach (var nozzle in XMLFile.Instance.NozzleList)
                    {
                        if (vessel.CanHit(vessel.pixels[y][x], nozzle))
                        {
                            var testNozzleVector = nozzle.Position - vessel.pixels[y][x].Position;
                            // Each nozzle that can hit the pixel adds its density at that
                            // distance, weighted by the cosine between the nozzle direction and
                            // the surface normal.
                            vessel.pixels[y][x].FlowDensity += testNozzleVector.CosTheta(vessel.pixels[y][x].Normal) *
                                                               nozzle.FlowDensity(testNozzleVector.Length);
                        }
                    }
                    if (vessel.pixels[y][x].FlowDensity > this.maxFlow)
                    {
                        this.maxFlow = vessel.pixels[y][x].FlowDensity;
                    } 
                    else if (vessel.pixels[y][x].FlowDensity < this.minFlow)
                    {
                        this.minFlow = vessel.pixels[y][x].FlowDensity;
                    }
                }

                // Iterations is a double, so count / Iterations is a floating fraction rather than
                // an integer division.
                count++;
                // Given the iterations the percentage is % of one height
                this.ProgressCalculation(
                    new CalculationEventArgs(count / Settings.GetSettings.Iterations));
            }

        
            #region Apply Colour to the Pixels

                
                // scale maps densities onto 0..1. When maxFlow is 0, every fraction becomes 0,
                // which ScaleColour turns into white.
                var scale = maxFlow > 0 ? 1 / this.maxFlow : 0.0; // If maxFlow is 0 use a different formullae
                
                // Clamping keeps critFlow × scale, and so the legend offset, within 0..1. For
                // example, maxFlow 0.002 with critDensity 0.001 gives an offset of 0.5.
                this.critFlow = this.critFlow > this.maxFlow ? this.maxFlow : this.critFlow;

                Legend.Instance.FlowMaxColor = flow;
                // FlowMinColor and WarnMaxColor use the same critical fraction, so the two legend
                // bands meet at the critical density.
                Legend.Instance.FlowMinColor = this.ScaleColour(flow, this.critFlow * scale);
                Legend.Instance.WarnMaxColor = this.ScaleColour(warn, this.critFlow * scale);
                Legend.Instance.WarnMinColor = this.ScaleColour(warn, this.minFlow * scale);

                Legend.Instance.Offset = 1 -  this.critFlow * scale;
                Legend.Instance.MaxFlow = new FlowDensity(this.maxFlow);
                Legend.Instance.MinFlow = new FlowDensity(this.minFlow);

                var j = 0;
                for (j = 0; j < this.sprayPattern.Resolution.Height; j++)
                {
                    for (int i = 0; i < this.sprayPattern.Resolution.Width; i++)
                    {
                        var colorNormal = vessel.pixels[j][i].FlowDensity * scale;
                        // Only densities strictly below critFlow get the warning colour. A density
                        // equal to it is drawn in the flow colour.
                        if (vessel.pixels[j][i].FlowDensity < this.critFlow)
                        {
                            var warnColour = this.ScaleColour(warn, colorNormal);
                            this.sprayPattern.Image.SetPixel(i, j, warnColour);
                        }
                        else
                        {
                            var flowColour = this.ScaleColour(flow, colorNormal);
                            this.sprayPattern.Image.SetPixel(i, j, flowColour);
                        }
                    }

                    count++;
                    this.ProgressCalculation(
                        new CalculationEventArgs(count / Settings.GetSettings.Iterations));
                }
            #endregion Apply Colour to the Pixels
        }


        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Gets the colour given the <paramref name="colour"/> and a <paramref name="fraction"/>
        /// of how dark you need it to be.
        /// <para>
        /// See http://stackoverflow.com/questions/5089189/scaling-rgb-to-create-darker-bright-colours.
        /// </para>
        /// </summary>
        /// <param name="colour"></param>
        /// <param name="fraction"></param>
        /// <returns></returns>
        private Color ScaleColour(Color colour, double fraction)
        {
            // A fraction of 0 gives white and 1 gives the colour itself. Blue (0,0,255) at 0.5
            // gives (127,127,255), because Convert.ToInt32 rounds 127.5 to 128. Outside 0..1 the
            // channels leave 0..255 and Color.FromArgb throws.
            var red = 255 - Convert.ToInt32((255 - colour.R) * fraction);
            var green = 255 - Convert.ToInt32((255 - colour.G) * fraction);
            var blue = 255 - Convert.ToInt32((255 - colour.B) * fraction);

            return Color.FromArgb(red, green, blue);
        }



        #endregion Private Methods

        #region Public Fields

        /// <summary>
        /// Stored in SI units; UserUnitsValue converts it for display.
        /// </summary>
        public static FlowDensity NFPA = new FlowDensity(0.0001697743183);

        #endregion Public Fields
    }
}
