/*
 * Holds one surface sample point: a fixed position, a unit normal that every assignment rescales
 * to length one, and a flow density starting at zero.
 */
namespace SprayDiagram
{
    class CoordinatePixel
    {
        c3 position;
        c3 normal;
        public c3 Position { get { return position; } }
        public c3 Normal {
            get { return normal; }
            set { normal = value / value.Length; }
        }
        public double FlowDensity { get; set; }

        public CoordinatePixel(c3 position, c3 normalDirection)
        {
            this.position = position;
            this.normal = normalDirection/normalDirection.Length;
            this.FlowDensity = 0;
        }
    }
}
