/*
 * Models spray nozzles that differ only by position, while spray angle and flow rate are shared
 * static settings, so SetNozzleInfo must run before FlowDensity or CosAlpha give meaningful
 * values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SprayDiagram
{
    class Nozzle
    {
        private c3 position;
        public c3 Position { get { return position; } }

        //information shared by all nozzles
        static double sprayAngle;
        static double flowRate;
        static double coeff;
        static double cosAlpha;
        public static double SprayAngle { get { return sprayAngle; } }
        public static double FlowRate { get { return flowRate; } }
        public static double CosAlpha { get { return cosAlpha; } }

        public double FlowDensity(double radius)
        {
            return coeff / (radius * radius);
        }
        public static void SetNozzleInfo(double sprayAngle, double flowRate)
        {
            Nozzle.sprayAngle = sprayAngle;
            Nozzle.flowRate = flowRate;
            // The full cone angle is halved here and, because it goes into Math.Cos, is taken in
            // radians.
            Nozzle.cosAlpha = Math.Cos(sprayAngle / 2d);
            // Spreads the flow evenly over the cone's solid angle 2π(1 − cos α), so dividing by
            // radius squared in FlowDensity gives flow per unit area at that distance.
            Nozzle.coeff = flowRate / (2d * Math.PI * (1d - cosAlpha));
        }

        public Nozzle(c3 position)
        {
            this.position = position;
        }
    }
}
