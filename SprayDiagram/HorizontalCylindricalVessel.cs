using System;
using System.Collections.Generic;
using System.Drawing;

namespace SprayDiagram
{
    /// <summary>
    /// Models a cylinder centred on the origin with its axis along y, laid out as
    /// HorizontalCylinder puts the texture on its mesh: columns run along the axis, rows round it
    /// with theta falling from 2π at row 0.
    /// </summary>
    class HorizontalCylindricalVessel : Vessel
    {
        public override bool CanHit(CoordinatePixel pixel, Nozzle testNozzle)
        {
            //cannot hit pixels whose normal points away from nozzle position
            if (!((testNozzle.Position - pixel.Position) * pixel.Normal > 0))
            {
                return false;
            }
            //cannot hit pixels outside spray angle; the nozzle aims square at the axis
            c3 aim = testNozzle.Position - c3.HorizontalCylindricalPolar(0.0, 0.0, testNozzle.Position.y);
            if (!(aim.CosTheta(testNozzle.Position - pixel.Position) > Nozzle.CosAlpha))
            {
                return false;
            }
            return true;
        }
        protected override void SetGeometry()
        {
            // dimensions[0] is the diameter, dimensions[1] the length along y.
            double r = dimensions[0] * 0.5;
            double length = dimensions[1];
            pixels = new List<List<CoordinatePixel>>();

            for (int i = 0; i < VDivisions; i++)
            {
                double theta = 2d * Math.PI * (1d - (i + 0.5) / VDivisions);

                List<CoordinatePixel> temp = new List<CoordinatePixel>();

                for (int j = 0; j < HDivisions; j++)
                {
                    // Cell centres from y = -length/2 (column 0) to length/2.
                    double y = length * ((j + 0.5) / HDivisions - 0.5);
                    c3 pos = c3.HorizontalCylindricalPolar(r, theta, y);
                    // The normal points radially out from the axis.
                    temp.Add(new CoordinatePixel(pos, new c3(pos.x, 0.0, pos.z)));
                }
                pixels.Add(temp);
            }
        }
        public HorizontalCylindricalVessel(double diameter, double length, Size textureDimensions)
            : base(new double[] { diameter, length }, textureDimensions)
        {
        }
    }
}
