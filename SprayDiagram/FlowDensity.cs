/*
 * Stores a flow density in SI units and converts it to and from display units through a shared
 * factor; with factor 2, an SI value of 3 reads as 6, and setting 6 stores 3.
 */
namespace SprayDiagram
{
    public struct FlowDensity
    {
        #region mValues/Constructors
        private double siValue;

        public FlowDensity(double SIValue) { this.siValue = SIValue; }

        #endregion

        #region Properties

        public double UserUnitsValue
        {
            get
            {
                return this.siValue * XMLFile.Instance.ToUnitFactor;
            }
            set
            {
                this.siValue = value / XMLFile.Instance.ToUnitFactor;
            }
        }

        public double SIValue
        {
            get
            {
                return this.siValue;
            }
            set
            {
                this.siValue = value;
            }
        }

        #endregion

        #region Override and Overload Basic Functions
        /// <summary>
        /// Compares the stored SI values exactly, so two densities that differ only by rounding are
        /// unequal.
        /// </summary>
        public static bool operator ==(FlowDensity val1, FlowDensity val2)
        {
            if (val1.siValue == val2.siValue)
            {
                return true;
            }
            else { return false; }
        }

        public static bool operator !=(FlowDensity val1, FlowDensity val2)
        {
            if (val1.siValue != val2.siValue)
            {
                return true;
            }
            else { return false; }
        }
        #endregion
    }
}
