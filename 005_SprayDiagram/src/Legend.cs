namespace SprayDiagram
{
    using System.Drawing;

    /// <summary>
    /// The colour scale of the last generated pattern, written by Model: the flow colour runs from
    /// FlowMaxColor at the maximum density down to FlowMinColor at the critical density, where the
    /// warning colour takes over from WarnMaxColor down to WarnMinColor. Offset is where the two
    /// meet, as a fraction from the maximum end.
    /// </summary>
    internal class Legend
    {
        #region Private Fields

        private static Legend instance;

        #endregion Private Fields

        #region Public Properties

        public static Legend Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Legend();
                }
                return instance;
            }
        }

        public Color FlowMaxColor { get; set; }

        public Color FlowMinColor { get; set; }

        public Color WarnMaxColor { get; set; }

        public Color WarnMinColor { get; set; }

        public double Offset { get; set; }

        public FlowDensity MaxFlow { get; set; }

        public FlowDensity MinFlow { get; set; }

        #endregion Public Properties
    }
}
