/*
 * Defines a flat rectangular scene object whose mesh is a single quad, length by width, centred on
 * the origin in the plane z = −height/2. The quad is two triangles with texture coordinates
 * spanning 0 to 1 in both directions, so a plain colour or a spray bitmap passed to the base
 * constructor covers it exactly once.
 */
using System.Windows.Media.Media3D;

namespace SprayDiagram
{
    class RectangularArea : SceneObject
    {
        public RectangularArea(double length, double width, double height, System.Windows.Media.Color color) :
            base(new double[] { length, width, height }, 1, 1, color)
        { }

        public RectangularArea(double length, double width, double height, SprayBitmap bitmap) :
            base(new double[] { length, width, height }, 1, 1, bitmap)
        { }
        protected override Geometry3D CreateMesh()
        {
            // Halving each dimension centres the quad on the origin; the height only offsets the
            // plane and never adds thickness.
            double a = dimensions[0] * 0.5;
            double b = dimensions[1] * 0.5;
            double c = dimensions[2] * 0.5;

            MeshGeometry3D mesh = new MeshGeometry3D();

            mesh.Positions.Add(new Point3D(-a, -b, -c));
            mesh.Normals.Add(new Vector3D(0, 0, 1));
            mesh.TextureCoordinates.Add(new System.Windows.Point(0, 0));

            mesh.Positions.Add(new Point3D(a, -b, -c));
            mesh.Normals.Add(new Vector3D(0, 0, 1));
            mesh.TextureCoordinates.Add(new System.Windows.Point(1, 0));

            mesh.Positions.Add(new Point3D(a, b, -c));
            mesh.Normals.Add(new Vector3D(0, 0, 1));
            mesh.TextureCoordinates.Add(new System.Windows.Point(1, 1));

            mesh.Positions.Add(new Point3D(-a, b, -c));
            mesh.Normals.Add(new Vector3D(0, 0, 1));
            mesh.TextureCoordinates.Add(new System.Windows.Point(0, 1));

            //back
            mesh.TriangleIndices.Add(0);
            mesh.TriangleIndices.Add(1);
            mesh.TriangleIndices.Add(2);

            // Both triangles wind anticlockwise when seen from +z, so their front faces agree with
            // the (0, 0, 1) normals given to every vertex.
            mesh.TriangleIndices.Add(2);
            mesh.TriangleIndices.Add(3);
            mesh.TriangleIndices.Add(0);

            // Freezing makes the mesh read-only, which lets WPF use it from other threads and skip
            // change tracking.
            mesh.Freeze();

            return mesh;
        }
    }
}
