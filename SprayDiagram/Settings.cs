/*
 * Holds the display and calculation options in one lazily created shared instance. PropertyChanged
 * is raised only when a value actually changes, so bound controls can follow. Quality and
 * QualityControl set each other through a power-of-two mapping. Sensitivity can be changed only
 * through SensitivityControl, on a logarithmic scale. Iterations is written by the spray
 * calculation. CheckSettings reads the shared instance directly, so GetSettings must have been
 * used first.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace SprayDiagram
{
    public class Settings : INotifyPropertyChanged
    {
        #region Private Fields

        // Image settings
        private byte alpha;

        /// <summary>
        /// The single shared instance, created on first access through GetSettings.
        /// </summary>
        private static Settings instance;
        private double iterations;
        private bool outline;
        private int quality;
        private double qualityControl;
        private double waterTransparency;

        // Visual settings
        private double coneLength;

        private double sensitivity;
        private Size resolution;
        private Color coneColour;
        private Color flowColour;
        private Color warningColour;
        private FlowDensity criticalFlowDensity;

        #endregion Private Fields

        #region Private Constructors

        /// <summary>
        /// The constructor is private, so only GetSettings creates an instance. Most values go
        /// through the setters so that coupled values such as Quality are derived; alpha is written
        /// directly.
        /// </summary>
        Settings()
        {
            this.FlowColour = Color.Blue;
            this.WarningColour = Color.Red;
            this.ConeColour = Color.FromArgb(0, 64, 128);
            this.Resolution = ResolutionFromInt.Get(200);
            this.ConeLength = 0.4;
            // Clearing qualityControl makes the next assignment differ, so that setter runs; 0.6
            // then gives Quality (int)2^(3 × 1.6) = (int)27.86 = 27.
            this.qualityControl = 0.0;
            this.QualityControl = 0.6;
            this.SensitivityControl = 0.7;
            this.alpha = 80;
        }

        #endregion Private Constructors

        #region Public Properties

        public byte Alpha
        {
            get { return this.alpha; }
            set
            {
                // Like the other setters, this one stores and notifies only when the value
                // differs, so writing the same value again raises no event.
                if (this.alpha != value)
                {
                    this.alpha = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Alpha"));
                }
            }
        }

        public static Settings GetSettings
        {
            get
            {
                // The instance is created on first use and reused from then on.
                if (instance == null)
                {
                    instance = new Settings();
                }
                return instance;
            }
        }

        public double Iterations
        {
            get { return this.iterations; }
            set
            {
                if (this.iterations != value)
                {
                    this.iterations = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Iterations"));
                }
            }
        }

        public bool Outline
        {
            get { return this.outline; }
            set
            {
                if (this.outline != value)
                {
                    this.outline = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Outline"));
                }
            }
        }

        public int Quality
        {
            get { return this.quality; }
            set
            {
                if (this.quality != value)
                {
                    this.quality = value;
                    // Quality and QualityControl set each other; a control that already gives
                    // this quality is kept, so a control value set between two qualities stays.
                    // Quality 8 maps to 0 and 64 maps to 1.
                    if ((int)Math.Pow(2.0, 3 * (this.qualityControl + 1.0)) != value)
                    {
                        // This reverses the QualityControl mapping. Assigning QualityControl
                        // re-enters this setter with a Quality recomputed from the control; when
                        // that equals the value just stored, the inner call does nothing.
                        this.QualityControl = (Math.Log(value, 2.0) / 3) - 1.0;
                    }
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Quality"));
                }
            }
        }

        public double QualityControl
        {
            get { return this.qualityControl; }
            set
            {
                // Any nonzero difference counts as a change. The field is written before Quality
                // is assigned, so the Quality setter computes the same quality from it and leaves
                // the control value alone.
                if (Math.Abs(this.qualityControl - value) > Double.Epsilon)
                {
                    this.qualityControl = value;
                    // The control maps to quality exponentially: 0 gives 8, 0.5 gives (int)22.6 =
                    // 22, and 1 gives 64.
                    this.Quality = (int)Math.Pow(2.0, 3 * (value + 1.0));
                    this.OnPropertyChanged(new PropertyChangedEventArgs("QualityControl"));
                }
            }
        }

        public double WaterTransparency
        {
            get { return this.waterTransparency; }
            set
            {
                if (this.waterTransparency != value)
                {
                    this.waterTransparency = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("WaterTransparency"));
                }
            }
        }

        public double ConeLength
        {
            get { return this.coneLength; }
            set
            {
                if (value != this.coneLength)
                {
                    this.coneLength = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("ConeLength"));
                }
            }
        }

        /// <summary>
        /// This property is read-only; only the SensitivityControl setter writes it.
        /// </summary>
        public double Sensitivity
        {
            get { return this.sensitivity; }
        }

        public double SensitivityControl
        {
            get
            {
                // Start with s = (10^x - 1) / 9
                // Set S = 99s + 1 = 10^x, solve for x
                var x = Math.Log((99 * this.sensitivity) + 1, 100);
                // For example, sensitivity 1 gives log100(100) = 1, and sensitivity 0 gives
                // log100(1) = 0.
                return x;
            }
            set
            {
                // The new value is compared with the value recomputed from the stored sensitivity,
                // because no control value is kept.
                if (value != this.SensitivityControl)
                {
                    // This reverses the getter's formula: 0 gives 0, 1 gives 1, and the default
                    // 0.7 gives (25.12 − 1)/99 ≈ 0.244. Only SensitivityControl is announced.
                    this.sensitivity = (Math.Pow(100, value) - 1) / 99;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("SensitivityControl"));
                }
            }
        }

        public Size Resolution
        {
            get { return this.resolution; }
            set
            {
                if (value != this.resolution)
                {
                    this.resolution = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Resolution"));
                }
            }
        }

        public Color ConeColour
        {
            get { return this.coneColour; }
            set
            {
                // System.Drawing colour equality also compares named-colour state, so a colour
                // with the same ARGB but built another way still counts as a change.
                if (value != this.coneColour)
                {
                    this.coneColour = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("ConeColour"));
                }
            }
        }

        public Color FlowColour
        {
            get { return this.flowColour; }
            set
            {
                if (value != this.flowColour)
                {
                    this.flowColour = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("FlowColour"));
                }
            }
        }

        public Color WarningColour
        {
            get { return this.warningColour; }
            set
            {
                if (value != this.warningColour)
                {
                    this.warningColour = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("WarningColour"));
                }
            }
        }

        /// <summary>
        /// Notifier used to change the displayed values on the HMI
        /// </summary>
        public FlowDensity CriticalFlowDensity
        {
            get { return this.criticalFlowDensity; }
            set
            {
                // The comparison uses SI values, so a change of display units alone raises no
                // event.
                if (value.SIValue != this.criticalFlowDensity.SIValue)
                {
                    this.criticalFlowDensity = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("CriticalFlowDensity"));
                }
            }
        }

        /// <summary>
        /// Passes when the critical density is zero or more and neither colour is Color.Empty; the
        /// constructor defaults of Blue, Red and density 0 pass.
        /// </summary>
        public static Boolean CheckSettings()
        {
            if (instance.criticalFlowDensity.SIValue >= 0
                && !instance.flowColour.IsEmpty
                && !instance.warningColour.IsEmpty)
            {
                return true;
            }
            return false;
        }

        #endregion Public Properties
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
           
            // Nothing is raised when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
