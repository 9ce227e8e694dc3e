namespace SprayDiagram
{
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// The colour scale of the last generated pattern, written by Model: the flow colour runs from
    /// FlowMaxColor at the maximum density down to FlowMinColor at the critical density, where the
    /// warning colour takes over from WarnMaxColor down to WarnMinColor. Offset is where the two
    /// meet, as a fraction from the maximum end. The window's legend key binds the colours and
    /// Offset.
    /// </summary>
    internal class Legend : INotifyPropertyChanged
    {
        #region Private Fields

        private static Legend instance;
        private Color flowMaxColor;
        private Color flowMinColor;
        private Color warnMaxColor;
        private Color warnMinColor;
        private double offset;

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

        public Color FlowMaxColor
        {
            get { return this.flowMaxColor; }
            set
            {
                if (value != this.flowMaxColor)
                {
                    this.flowMaxColor = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("FlowMaxColor"));
                }
            }
        }

        public Color FlowMinColor
        {
            get { return this.flowMinColor; }
            set
            {
                if (value != this.flowMinColor)
                {
                    this.flowMinColor = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("FlowMinColor"));
                }
            }
        }

        public Color WarnMaxColor
        {
            get { return this.warnMaxColor; }
            set
            {
                if (value != this.warnMaxColor)
                {
                    this.warnMaxColor = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("WarnMaxColor"));
                }
            }
        }

        public Color WarnMinColor
        {
            get { return this.warnMinColor; }
            set
            {
                if (value != this.warnMinColor)
                {
                    this.warnMinColor = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("WarnMinColor"));
                }
            }
        }

        public double Offset
        {
            get { return this.offset; }
            set
            {
                if (value != this.offset)
                {
                    this.offset = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Offset"));
                }
            }
        }

        public FlowDensity MaxFlow { get; set; }

        public FlowDensity MinFlow { get; set; }

        #endregion Public Properties

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
