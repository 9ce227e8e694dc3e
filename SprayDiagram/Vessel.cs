/*
 * Base for the surfaces on which spray is calculated. The constructor stores the dimensions, takes
 * the row count from the texture height and the column count from its width, then calls the
 * derived SetGeometry. SetGeometry must fill pixels as a list of rows of CoordinatePixel. CanHit
 * decides for each pixel whether a nozzle's spray reaches it.
 */
namespace SprayDiagram
{
    using System.Collections.Generic;
    using System.Drawing;



    internal abstract class Vessel
    {
        #region Protected Fields

        protected double[] dimensions;

        protected int VDivisions;

        protected int HDivisions;

        #endregion Protected Fields

        #region Public Fields

        public List<List<CoordinatePixel>> pixels;

        #endregion Public Fields

        #region Public Methods

        public abstract bool CanHit(CoordinatePixel pixel, Nozzle testNozzle);

        #endregion Public Methods

        #region Protected Methods

        protected abstract void SetGeometry();

        #endregion Protected Methods

        #region Public Constructors

        public Vessel(double[] dimensions, Size textureDimensions)
        {
            this.dimensions = dimensions;
            this.VDivisions = textureDimensions.Height;
            this.HDivisions = textureDimensions.Width;
            SetGeometry();
        }

        #endregion Public Constructors
    }
}
