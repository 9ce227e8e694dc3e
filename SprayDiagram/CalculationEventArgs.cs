/*
 * Carries a progress value to handlers of the spray calculation's progress event, stored exactly
 * as given.
 */
namespace SprayDiagram
{
    using System;

    public class CalculationEventArgs : EventArgs
    {
        #region Public Fields

        public double percent;

        #endregion Public Fields

        #region Public Constructors

        public CalculationEventArgs(double percent)
        {
            this.percent = percent;
        }

        #endregion Public Constructors
    }
}
