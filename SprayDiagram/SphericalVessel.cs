using System;
using System.Windows.Media.Media3D;
using vw = System.Windows;
using System.Collections.Generic;
using System.Drawing;

namespace SprayDiagram
{
    /// <summary>
    /// Models a sphere centred on the origin, so each pixel's outward normal is its own position
    /// scaled to unit length.
    /// </summary>
    class SphericalVessel:Vessel
    {
        public override bool CanHit(CoordinatePixel pixel, Nozzle testNozzle)
        {
            //cannot hit pixels whose normal points away from nozzle position
            if (!((testNozzle.Position-pixel.Position) * pixel.Position > 0))
            {
                return false;
            }
            //cannot hit pixels outside spray angle
            if (!(testNozzle.Position.CosTheta(testNozzle.Position-pixel.Position) > Nozzle.CosAlpha))
            {
                return false;
            }
            return true;
        }
        protected override void SetGeometry()
        {
            // dimensions[0] is the diameter passed to the constructor.
            double r = dimensions[0] * 0.5;
            pixels = new List<List<CoordinatePixel>>();

            //theta is angle down from North pole
            //phi is angle from X axis anticlockwise around the Z axis
            for (int i = 0; i < VDivisions; i++)
            {
                // Samples cell centres: with VDivisions = 4, theta runs pi/8, 3pi/8, 5pi/8, 7pi/8,
                // so the poles are never sampled.
                double theta = Math.PI * 0.5 * ((2d * i) + 1d) / VDivisions;

                List<CoordinatePixel> temp = new List<CoordinatePixel>();

                for (int j = 0; j < HDivisions; j++)
                {
                    // Phi spans the full circle, so the step is 2pi/HDivisions, offset by half a
                    // step to sample cell centres.
                    double phi = Math.PI * ((2d * j) + 1d) / HDivisions;
                    c3 pos = c3.SphericalPolar(r, theta, phi);
                    c3 normalDirection = pos / pos.Length;

                    temp.Add(new CoordinatePixel(pos, normalDirection));
                }
                pixels.Add(temp);
            }
        }
        public SphericalVessel(double diameter, Size textureDimensions)
            : base(new double[] { diameter }, textureDimensions)
        {
        }
    }
}
