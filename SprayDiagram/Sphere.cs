/*
 * Builds a sphere mesh for the 3D scene. The grid uses θ over 0…π in VDivisions steps and φ over
 * 0…2π in HDivisions steps, with texture coordinates so a spray bitmap wraps around the surface.
 * Both constructors remove the back material set by the base class.
 */
namespace SprayDiagram
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    internal class Sphere : SceneObject
    {
        public Sphere(double radius, int thetaDivisions, int phiDivisions, Color color)
            : base(new[] { radius }, thetaDivisions, phiDivisions, color)
        {
            (Content as GeometryModel3D).BackMaterial = null;
        }

        public Sphere(double radius, int thetaDivisions, int phiDivisions, SprayBitmap bitmap)
            : base(new[] { radius }, thetaDivisions, phiDivisions, bitmap)
        { 
            (Content as GeometryModel3D).BackMaterial = null; 
        }

        protected override Geometry3D CreateMesh()
        {
            double radius = dimensions[0];
            MeshGeometry3D mesh = new MeshGeometry3D();

            double thetaDelta = Math.PI / VDivisions;
            double phiDelta = 2 * Math.PI / HDivisions;

            // Vertices.
            for (int i = 0; i <= VDivisions; i++)
            {
                double theta = i * thetaDelta;
                // Each row includes φ = 2π as well as 0, which duplicates the seam so texture u
                // can run fully from 0 to 1.
                for (int j = 0; j <= HDivisions; j++)
                {
                    double phi = j * phiDelta;
                    Point3D position = c3.SphericalPolar(radius, theta, phi).ToPoint3D();
                    mesh.Positions.Add(position);
                    // The normal reuses the position vector.
                    mesh.Normals.Add(new Vector3D(position.X, position.Y, position.Z));
                    mesh.TextureCoordinates.Add(
                        new Point(0.5 * phi / Math.PI, theta / Math.PI));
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
                    // Each row has HDivisions + 1 vertices; with HDivisions 4, i = 0 and j = 0
                    // give the triangles (0, 1, 5) and (1, 6, 5).
                    int index4 = (i + 1) * (HDivisions + 1);

                    mesh.TriangleIndices.Add(index1 + index3);
                    mesh.TriangleIndices.Add(index2 + index3);
                    mesh.TriangleIndices.Add(index1 + index4);

                    mesh.TriangleIndices.Add(index2 + index3);
                    mesh.TriangleIndices.Add(index2 + index4);
                    mesh.TriangleIndices.Add(index1 + index4);
                }
            }
            mesh.Freeze();
            return mesh;
        }
    }
}
