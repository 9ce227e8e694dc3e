/*
 * Models a flat rectangular floor at z = −height/2, centred on the origin. The floor is a grid of
 * surface points that all face +z, and CanHit tests which of these points lie inside a nozzle's
 * spray cone.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SprayDiagram
{
    class RectangularAreaVessel : Vessel
    {
        #region Public Methods

        public override bool CanHit(CoordinatePixel pixel, Nozzle testNozzle)
        {
            // A point is hit when the cosine of the angle between its upward normal and the vector
            // to the nozzle exceeds Nozzle.CosAlpha, meaning that angle is smaller than the one
            // whose cosine is Nozzle.CosAlpha.
            if (pixel.Normal.CosTheta(testNozzle.Position - pixel.Position) > Nozzle.CosAlpha)
            {
                return true;
            }
            return false;
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void SetGeometry()
        {
            var length = dimensions[0];
            var width = dimensions[1];
            var height = dimensions[2];

            this.pixels = new List<List<CoordinatePixel>>();

            for (int j = 0; j < this.VDivisions; j++)
            {
                // This is the cell-centre coordinate: a width of 2 with 4 rows gives y = −0.75,
                // −0.25, 0.25 and 0.75 for j = 0…3.
                var y = 0.5 * width * (2 * j + 1 - this.VDivisions) / this.VDivisions;
                var tempPixels = new List<CoordinatePixel>();

                for (int i = 0; i < this.HDivisions; i++)
                {
                    var x = 0.5 * length * (2 * i + 1 - this.HDivisions) / this.HDivisions;
                    var position = new c3(x, y, -0.5 * height);
                    var normal = new c3(0.0, 0.0, 1.0);
                    tempPixels.Add(new CoordinatePixel(position, normal));
                }

                this.pixels.Add(tempPixels);
            }
        }

        #endregion Protected Methods

        #region Public Constructors

        public RectangularAreaVessel(double length, double width, double height, Size textureDimensions)
            : base(new[] { length, width, height }, textureDimensions) { }

        #endregion Public Constructors
    }
}
