namespace SprayDiagram
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// The spray configuration read from the XML file the program is started with: the vessel,
    /// the nozzles and the units that flow densities are shown in. Lengths are in metres, the
    /// spray angle in radians and the flow rate of each nozzle in m³/s.
    /// </summary>
    internal class XMLFile
    {
        #region Private Fields

        private static XMLFile instance;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// The file last loaded; null until Load is called.
        /// </summary>
        public static XMLFile Instance
        {
            get { return instance; }
        }

        public VesselTypeEnum.Type VesselType { get; private set; }

        /// <summary>
        /// Sphere [diameter]; cylinders [length, diameter]; rectangular area [length, width,
        /// height].
        /// </summary>
        public double[] VesselDimensions { get; private set; }

        public List<Nozzle> NozzleList { get; private set; }

        public int DecimalPlaces { get; private set; }

        /// <summary>
        /// Fixed-point format with DecimalPlaces decimals, e.g. "F2".
        /// </summary>
        public string DecimalFormat
        {
            get { return "F" + this.DecimalPlaces; }
        }

        /// <summary>
        /// User units per SI flow density (m/s).
        /// </summary>
        public double ToUnitFactor { get; private set; }

        public string Unit { get; private set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Reads the file into Instance and gives the nozzles their shared spray angle and flow
        /// rate.
        /// </summary>
        public static void Load(string path)
        {
            XElement root = XElement.Load(path);
            XElement vessel = root.Element("Vessel");
            XElement nozzles = root.Element("Nozzles");
            XElement units = root.Element("Units");

            XMLFile file = new XMLFile();
            file.VesselType = (VesselTypeEnum.Type)Enum.Parse(typeof(VesselTypeEnum.Type), (string)vessel.Attribute("Type"));
            file.VesselDimensions = ((string)vessel.Attribute("Dimensions"))
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(d => double.Parse(d, CultureInfo.InvariantCulture)).ToArray();
            file.NozzleList = nozzles.Elements("Nozzle")
                .Select(n => new Nozzle(new c3((double)n.Attribute("X"), (double)n.Attribute("Y"), (double)n.Attribute("Z"))))
                .ToList();
            file.Unit = (string)units.Attribute("Unit");
            file.ToUnitFactor = (double)units.Attribute("ToUnitFactor");
            file.DecimalPlaces = (int)units.Attribute("DecimalPlaces");

            Nozzle.SetNozzleInfo((double)nozzles.Attribute("SprayAngle"), (double)nozzles.Attribute("FlowRate"));
            instance = file;
        }

        #endregion Public Methods
    }
}
