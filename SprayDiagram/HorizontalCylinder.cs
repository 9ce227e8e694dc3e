/*
 * Builds the curved wall of a horizontal cylinder, without end caps, for the 3D scene. The base
 * constructor stores radius and length and calls CreateMesh. CreateMesh lays out (VDivisions + 1)
 * × (HDivisions + 1) vertices, one row per angle step around the axis and one column per step
 * along the length, with texture coordinates so a spray bitmap can be wrapped over the wall.
 */
namespace SprayDiagram
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    internal class HorizontalCylinder : SceneObject
    {
        #region Public Constructors
        

        /// <summary>
        /// thetaDivisions is passed as VDivisions and yDivisions as HDivisions.
        /// </summary>
        public HorizontalCylinder(
            double radius, double length, int thetaDivisions, int yDivisions, Color color) 
            : base(new[] 
            { 
                radius, length }, thetaDivisions, yDivisions, color){ }

        public HorizontalCylinder(
            double radius, double length, int thetaDivisions, int yDivisions, SprayBitmap bitmap)
            : base(new[] { radius, length }, thetaDivisions, yDivisions, bitmap) { }

        #endregion Public Constructors

        #region Protected Methods

        protected override Geometry3D CreateMesh()
        {
            double radius = dimensions[0];
            double length = dimensions[1];

            MeshGeometry3D mesh = new MeshGeometry3D();

            double thetaDelta = 2 * Math.PI / VDivisions;
            double zDelta = length / HDivisions;

            // Vertices.
            for (int i = 0; i <= VDivisions; i++)
            {
                // The loop runs to VDivisions inclusive, so the seam at θ = 0 and θ = 2π gets two
                // vertex rows with different texture v, letting the texture wrap without
                // stretching.
                double theta = i * thetaDelta;
                for (int j = 0; j <= HDivisions; j++)
                {
                    double z = j * zDelta;
                    Point3D position = c3.HorizontalCylindricalPolar(
                        radius,
                        theta,
                        z - 0.5 * length).ToPoint3D();
                    mesh.Positions.Add(position);
                    mesh.Normals.Add(new Vector3D(position.X, 0, position.Z));
                    // u runs from 0 to 1 along the length, and v from 1 at θ = 0 down to 0 at θ =
                    // 2π.
                    mesh.TextureCoordinates.Add(
                        new Point(z / length, 1 - 0.5 * theta / Math.PI));
                }
            }

            // Triangle indices.
            for (int i = 0; i < VDivisions; i++)
            {
                for (int j = 0; j < HDivisions; j++)
                {
                    int index1 = j;
                    int index2 = j + 1;
                    // Each row holds HDivisions + 1 vertices; with HDivisions 4, i = 1 and j = 2
                    // give the triangles (7, 8, 12) and (8, 13, 12).
                    int index3 = i * (HDivisions + 1);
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

        #endregion Protected Methods
    }
}
