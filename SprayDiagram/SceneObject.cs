/*
 * Base for the textured or single-coloured meshes in the 3D scene. Each constructor stores the
 * dimensions and the two division counts, gets the mesh from the derived CreateMesh, and wraps it
 * in a GeometryModel3D with front and back materials. CreateMesh runs inside this constructor, so
 * an override can rely only on these three fields.
 */
namespace SprayDiagram
{
    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    internal abstract class SceneObject : ModelVisual3D
    {
        protected int VDivisions;
        protected int HDivisions;
        protected double[] dimensions;

        protected abstract Geometry3D CreateMesh(); 

        public SceneObject(double[] dimensions, int VDivisions, int HDivisions, Color color)
        {
            this.dimensions = dimensions;
            this.VDivisions = VDivisions;
            this.HDivisions = HDivisions;
            DiffuseMaterial front = new DiffuseMaterial(new SolidColorBrush(color));
            Geometry3D mesh = CreateMesh();

            // Create the geometry model
            Content = new GeometryModel3D(mesh, front);
            (Content as GeometryModel3D).BackMaterial = front;
        }

        public SceneObject(
            double[] dimensions, int VDivisions, int HDivisions, SprayBitmap bitmap)
        {
            this.dimensions = dimensions;
            this.VDivisions = VDivisions;
            this.HDivisions = HDivisions;

            #region Materials

            var brush = new ImageBrush(bitmap.ToBitmapImage());

            DiffuseMaterial front = new DiffuseMaterial();
            front.Brush = brush;

            // With a spray texture, back faces are drawn dark grey instead of with the texture.
            DiffuseMaterial back = new DiffuseMaterial(
                new SolidColorBrush(Color.FromRgb(50, 50, 50)));

            #endregion Materials

            var mesh = CreateMesh();
            Content = new GeometryModel3D(mesh, front);
            (Content as GeometryModel3D).BackMaterial = back;
        }


    }
}
