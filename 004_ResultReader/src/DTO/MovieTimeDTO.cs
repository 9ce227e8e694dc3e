using System.ComponentModel;

namespace ResultReader.DTO
{
    /// <summary>
    /// Holds the time axis of a movie: its unit title plus start, end and step between snapshots.
    /// </summary>
    public class MovieTimeDTO : INotifyPropertyChanged
    {
        private string mTitle = "";
        private double mStart;
        private double mEnd;
        private double mInterval;

        public string Title
        {
            get { return mTitle; }
            set 
            { 
                // The event is raised before the field is assigned, so a handler that reads the
                // property still sees the old value.
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
                mTitle = value; 
            }
        }
        public double Start
        {
            get { return mStart; }
            set 
            { 
                OnPropertyChanged(new PropertyChangedEventArgs("Start"));
                mStart = value; 
            }
        }
        public double End
        {
            get { return mEnd; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("End"));
                mEnd = value; 
            }
        }
        public double Interval
        {
            get { return mInterval; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Interval"));
                mInterval = value; 
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
