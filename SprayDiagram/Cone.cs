/*
 * Builds a solid single-coloured cone as a 3D visual. The mesh has its apex at the local origin
 * and its base circle at z = −height. The cone is then rotated so its local +z axis lines up with
 * position − pointAt, and moved to position, so the tip sits at position and the base opens toward
 * pointAt. The number of base edges comes from the shared quality setting.
 */
namespace SprayDiagram
{
    using System;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    internal class Cone : ModelVisual3D
    {
        // Dimensions
        double radius, height;

        // Number of edges in the base
        int num;

        public Cone(
            double height, 
            double coneAngle,
            Vector3D position,
            Vector3D pointAt, 
            Color colour)
        {
            this.height = height;
            // Base radius is height times the tangent of half the full cone angle, in radians;
            // height 2 and angle π/2 give 2 × tan(π/4) = 2.
            this.radius = height * Math.Tan(coneAngle / 2);
            num = Settings.GetSettings.Quality + 1;


            MaterialGroup materials = new MaterialGroup();
            materials.Children.Add(new DiffuseMaterial(new SolidColorBrush(colour)));
            this.Content = new GeometryModel3D(this.getMesh(), materials);


            // Calculate the new transform
            double nAngle = Vector3D.AngleBetween(
                new Vector3D(0, 0, 1),
                position - pointAt);

            Vector3D cross;

            // When the direction points exactly along −z, the cross product is the zero vector and
            // gives no axis, so X, which is perpendicular to z, is used for the 180° turn.
            if (nAngle != 180)
            {
                cross = Vector3D.CrossProduct(
                    new Vector3D(0, 0, 1),
                    position - pointAt);
            }
            else
            {
                cross = new Vector3D(1, 0, 0);
            }

            Transform3DGroup group = new Transform3DGroup();
            RotateTransform3D transform = new RotateTransform3D();
            transform.Rotation = new AxisAngleRotation3D(
                cross,
                nAngle);

            group.Children.Add(transform);
            // Rotation comes first so the cone turns about its own apex at the origin; in the
            // other order it would swing around the world origin.
            group.Children.Add(new TranslateTransform3D(position));

            this.Transform = group;
         
        }

        private Geometry3D getMesh()
        {
            MeshGeometry3D mesh = new MeshGeometry3D();

            // Create the top of the cone
            mesh.Positions.Add(new Point3D(0, 0, 0));
            mesh.Normals.Add(new Vector3D(0, 0, 1));

            // Create the base
            mesh.Positions.Add(new Point3D(0, 0, -height));
            mesh.Normals.Add(new Vector3D(0, 0, -1));

            // Create the outer edge
            for (int i = 0; i < num; i++)
            {
                mesh.Positions.Add(new Point3D(radius * Math.Cos(2 * Math.PI * i / num),
                                               radius * Math.Sin(2 * Math.PI * i / num),
                                               -height));
                mesh.Normals.Add(new Vector3D(Math.Cos(2 * Math.PI * i / num),
                                              Math.Sin(2 * Math.PI * i / num),
                                              0));
            }

            // Create the triangles
            for (int i = 0; i < num; i++)
            {
                // Top face
                mesh.TriangleIndices.Add(0);
                mesh.TriangleIndices.Add(2 + i);
                // Vertex 0 is the apex, 1 the base centre and 2 onward the rim; the modulo closes
                // the ring, so with 28 edges i = 27 pairs index 29 with index 2.
                mesh.TriangleIndices.Add(2 + ((i + 1) % num));
                
                // Base
                mesh.TriangleIndices.Add(2 + i);
                mesh.TriangleIndices.Add(1);
                mesh.TriangleIndices.Add(2 + ((i + 1) % num));
            }

            mesh.Freeze();
            return mesh;
        }
    }
}
