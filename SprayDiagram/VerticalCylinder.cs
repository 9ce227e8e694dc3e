/*
 * Builds the side wall of an upright cylinder, centred on the origin in height, as a textured
 * mesh. The constructors pass zDivisions as VDivisions and thetaDivisions as HDivisions, so rows
 * are height steps and columns are angle steps.
 */
namespace SprayDiagram
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    internal class VerticalCylinder : SceneObject
    {
        public VerticalCylinder(
            double radius, double height, int thetaDivisions, int zDivisions, Color color)
            : base(new[] { radius, height }, zDivisions, thetaDivisions, color)
        {
        }

        public VerticalCylinder(
            double radius, double height, int thetaDivisions, int zDivisions, SprayBitmap bitmap)
            : base(new[] { radius, height }, zDivisions, thetaDivisions, bitmap)
        {
        }

        protected override Geometry3D CreateMesh()
        {
            double radius = dimensions[0];
            double height = dimensions[1];

            var mesh = new MeshGeometry3D();

            double thetaDelta = 2 * Math.PI / this.HDivisions;
            double zDelta = height / this.VDivisions;

            // Vertices.
            for (int i = this.VDivisions; i >= 0; i--)
            {
                for (int j = 0; j <= this.HDivisions; j++)
                {
                    double theta = j * thetaDelta;
                    double z = i * zDelta;
                    Point3D position = c3.CylindricalPolar(
                        radius,
                        theta,
                        z - 0.5 * height).ToPoint3D();
                    mesh.Positions.Add(position);
                    // The normal keeps only the X and Y of the position, dropping Z, so it points
                    // away from the vertical axis.
                    mesh.Normals.Add(new Vector3D(position.X, position.Y, 0));
                    // At the top z = height, so v = 0; at the bottom v = 1.
                    mesh.TextureCoordinates.Add(
                        new Point(0.5 * theta / Math.PI, 1 - z / height));
                }
            }

            // Triangle indices.
            for (int i = 0; i < VDivisions; i++)
            {
                for (int j = 0; j < HDivisions; j++)
                {
                    int index1 = j;
                    int index2 = j + 1;
                    int index3 = i * (HDivisions + 1);
                    int index4 = (i + 1) * (HDivisions + 1);

                    // Because rows run downward, the vertex order in each triangle is the reverse
                    // of Sphere and HorizontalCylinder. WPF takes counter-clockwise winding as the
                    // front face, so changing this order swaps which side gets the front and back
                    // materials.
                    mesh.TriangleIndices.Add(index1 + index3);
                    mesh.TriangleIndices.Add(index1 + index4);
                    mesh.TriangleIndices.Add(index2 + index3);

                    mesh.TriangleIndices.Add(index2 + index3);
                    mesh.TriangleIndices.Add(index1 + index4);
                    mesh.TriangleIndices.Add(index2 + index4);
                }
            }
            mesh.Freeze();

            return mesh;
        }
    }
}
