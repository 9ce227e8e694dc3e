namespace SprayDiagram
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Media3D;

    /// <summary>
    /// Point of view: dragging the mouse over EventSource turns Transform, which the window puts
    /// on the camera, so the camera circles the vessel at the origin.
    /// </summary>
    internal class PoV
    {
        #region Private Fields

        private UIElement eventSource;

        private Point previous;

        // A sideways drag turns about z (up); an up-down drag tilts about y, square to the
        // camera's first look along -x.
        private AxisAngleRotation3D turn = new AxisAngleRotation3D(new Vector3D(0, 0, 1), 0);

        private AxisAngleRotation3D tilt = new AxisAngleRotation3D(new Vector3D(0, 1, 0), 0);

        private Transform3DGroup transform = new Transform3DGroup();

        #endregion Private Fields

        #region Public Properties

        public Transform3D Transform
        {
            get { return this.transform; }
        }

        public UIElement EventSource
        {
            get { return this.eventSource; }
            set
            {
                this.eventSource = value;
                this.eventSource.MouseLeftButtonDown += this.EventSource_MouseLeftButtonDown;
                this.eventSource.MouseMove += this.EventSource_MouseMove;
                this.eventSource.MouseLeftButtonUp += this.EventSource_MouseLeftButtonUp;
            }
        }

        #endregion Public Properties

        #region Private Methods

        private void EventSource_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.previous = e.GetPosition(this.eventSource);
            this.eventSource.CaptureMouse();
        }

        private void EventSource_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.eventSource.IsMouseCaptured)
            {
                Point position = e.GetPosition(this.eventSource);
                // Half a degree per pixel dragged.
                this.turn.Angle -= 0.5 * (position.X - this.previous.X);
                this.tilt.Angle -= 0.5 * (position.Y - this.previous.Y);
                this.previous = position;
            }
        }

        private void EventSource_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.eventSource.ReleaseMouseCapture();
        }

        #endregion Private Methods

        #region Public Constructors

        public PoV()
        {
            this.transform.Children.Add(new RotateTransform3D(this.tilt));
            this.transform.Children.Add(new RotateTransform3D(this.turn));
        }

        #endregion Public Constructors
    }
}
