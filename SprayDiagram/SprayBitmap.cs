/*
 * Wraps a System.Drawing bitmap of fixed size together with the file format used when saving it.
 * Pixels are written directly through the public Image field. The bitmap can then be written to a
 * file by Save or converted to a WPF BitmapImage for use as a texture. Save reports the common
 * GDI+ file error as a status code instead of throwing it.
 */
namespace SprayDiagram
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Media.Imaging;
    using System.Windows;
    using Size = System.Drawing.Size;

    internal class SprayBitmap
    {
        #region Private Fields

        #region Public Fields

        /// <summary>
        /// Direct access to the bitmap for loops that require pixel coordinates.
        /// </summary>
        public Bitmap Image;

        private ImageFormat format;
        private Size resolution;

        #endregion Public Fields

        /// <summary>
        /// Save uses this as the target path; while it is null, Save writes nothing and returns 0.
        /// </summary>
        public string filename;

        #endregion Private Fields

        #region Public Properties

        public ImageFormat Format
        {
            get { return this.format; }
        }

        public Size Resolution
        {
            get { return this.resolution; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Returns 1 when the image is saved, −1 when GDI+ raises an ExternalException (which is
        /// shown in a message box), and 0 when the filename or format is null. Other exceptions
        /// from Image.Save are not caught.
        /// </summary>
        public int Save()
        {
            int isSaved;
            if (this.filename != null && format != null)
            {
                try
                {
                    this.Image.Save(this.filename, this.format);
                    isSaved = 1;
                }
                catch (System.Runtime.InteropServices.ExternalException e)
                {
                    MessageBox.Show(e.Message + "\n\nCheck you are not attempting to override an image that is in use by another program", "File not saved!", MessageBoxButton.OK);
                    isSaved = -1;
                }
            }
            else
            {
                return 0;
            }
            return isSaved;   
        }

        /// <summary>
        /// Converts the <see cref="Image"/> to Bitmap image for the screen
        /// output.
        /// </summary>
        /// <returns></returns>
        public BitmapImage ToBitmapImage()
        {
            MemoryStream memory = new MemoryStream();
            // The image is always encoded as BMP here, whatever Format holds; Format is used only
            // by Save.
            this.Image.Save(memory, ImageFormat.Bmp);
            // Saving leaves the stream at its end, so rewinding lets BitmapImage read the data
            // from the start.
            memory.Position = 0;

            BitmapImage bitmapimage = new BitmapImage();
            bitmapimage.BeginInit();
            bitmapimage.StreamSource = memory;
            bitmapimage.EndInit();

            return bitmapimage;
        }

        #endregion Public Methods

        #region Public Constructors

        public SprayBitmap(Size resolution, ImageFormat format)
        {
            this.resolution = resolution;
            this.format = format;
            // The bitmap is created once at this size; the Bitmap constructor throws
            // ArgumentException for a zero or negative width or height.
            this.Image = new Bitmap(resolution.Width, resolution.Height);
        }

        #endregion Public Constructors
    }
}
