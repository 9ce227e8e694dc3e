namespace SprayDiagram
{
    using System;
    using System.Windows.Media.Media3D;

    /// <summary>
    /// A 3D vector (or point) in the vessel's frame: the vessel is centred on the origin and z is
    /// up.
    /// </summary>
    internal class c3
    {
        #region Public Fields

        public double x;

        public double y;

        public double z;

        #endregion Public Fields

        #region Public Properties

        public double Length
        {
            get { return Math.Sqrt(x * x + y * y + z * z); }
        }

        #endregion Public Properties

        #region Public Methods

        public static c3 operator -(c3 a, c3 b)
        {
            return new c3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static c3 operator /(c3 a, double d)
        {
            return new c3(a.x / d, a.y / d, a.z / d);
        }

        /// <summary>
        /// Dot product.
        /// </summary>
        public static double operator *(c3 a, c3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        /// <summary>
        /// Cosine of the angle between this vector and <paramref name="other"/>.
        /// </summary>
        public double CosTheta(c3 other)
        {
            return this * other / (this.Length * other.Length);
        }

        /// <summary>
        /// theta is the angle down from +z, phi the angle from +x anticlockwise about z.
        /// </summary>
        public static c3 SphericalPolar(double r, double theta, double phi)
        {
            return new c3(
                r * Math.Sin(theta) * Math.Cos(phi),
                r * Math.Sin(theta) * Math.Sin(phi),
                r * Math.Cos(theta));
        }

        /// <summary>
        /// Axis z; theta is the angle from +x anticlockwise about z.
        /// </summary>
        public static c3 CylindricalPolar(double r, double theta, double z)
        {
            return new c3(r * Math.Cos(theta), r * Math.Sin(theta), z);
        }

        /// <summary>
        /// Axis y; theta is the angle from +x towards +z about y.
        /// </summary>
        public static c3 HorizontalCylindricalPolar(double r, double theta, double y)
        {
            return new c3(r * Math.Cos(theta), y, r * Math.Sin(theta));
        }

        public Point3D ToPoint3D()
        {
            return new Point3D(x, y, z);
        }

        #endregion Public Methods

        #region Public Constructors

        public c3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        #endregion Public Constructors
    }
}
