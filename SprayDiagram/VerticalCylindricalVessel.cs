using System;
using System.Collections.Generic;
using System.Drawing;

namespace SprayDiagram
{
    /// <summary>
    /// Models a cylinder centred on the origin with its axis along z, laid out as VerticalCylinder
    /// puts the texture on its mesh: rows run down from the top, columns round from +x.
    /// </summary>
    class VerticalCylindricalVessel : Vessel
    {
        public override bool CanHit(CoordinatePixel pixel, Nozzle testNozzle)
        {
            //cannot hit pixels whose normal points away from nozzle position
            if (!((testNozzle.Position - pixel.Position) * pixel.Normal > 0))
            {
                return false;
            }
            //cannot hit pixels outside spray angle; the nozzle aims square at the axis
            c3 aim = testNozzle.Position - c3.CylindricalPolar(0.0, 0.0, testNozzle.Position.z);
            if (!(aim.CosTheta(testNozzle.Position - pixel.Position) > Nozzle.CosAlpha))
            {
                return false;
            }
            return true;
        }
        protected override void SetGeometry()
        {
            // dimensions[0] is the diameter, dimensions[1] the length along z.
            double r = dimensions[0] * 0.5;
            double length = dimensions[1];
            pixels = new List<List<CoordinatePixel>>();

            for (int i = 0; i < VDivisions; i++)
            {
                // Cell centres from z = length/2 (row 0) down to -length/2.
                double z = length * (0.5 - (i + 0.5) / VDivisions);

                List<CoordinatePixel> temp = new List<CoordinatePixel>();

                for (int j = 0; j < HDivisions; j++)
                {
                    double theta = Math.PI * ((2d * j) + 1d) / HDivisions;
                    c3 pos = c3.CylindricalPolar(r, theta, z);
                    // The normal points radially out from the axis.
                    temp.Add(new CoordinatePixel(pos, new c3(pos.x, pos.y, 0.0)));
                }
                pixels.Add(temp);
            }
        }
        public VerticalCylindricalVessel(double diameter, double length, Size textureDimensions)
            : base(new double[] { diameter, length }, textureDimensions)
        {
        }
    }
}
