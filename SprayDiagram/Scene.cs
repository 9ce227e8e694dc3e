/*
 * Declares the progress and geometry-callback delegate signatures, and the vessel shapes that
 * ResolutionConverter switches on to pick an image side.
 */
using System;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace SprayDiagram
{
    public delegate void ProgressEventHandler(Object sender, CalculationEventArgs e);
    public delegate void SetGeometryDelegate(int iterationsComplete);
    static class VesselTypeEnum
    {
        public enum Type
        {
            SPHERE,
            VERTICAL_CYLINDER,
            HORIZONTAL_CYLINDER,
            RECTANGULAR_AREA
        }
    }
}
