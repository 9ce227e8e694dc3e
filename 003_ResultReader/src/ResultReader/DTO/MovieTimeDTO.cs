using System;
using System.ComponentModel;

namespace ResultReader.DTO
{
    /// <summary>
    /// Holds a title and start, end and interval values, and raises change notifications for WPF
    /// binding.
    /// </summary>
    public class MovieTimeDTO:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        

          private string mTitle = "";
        public string Title
        {
            get { return mTitle; }
            set
            {
                // The event is raised before the field is stored, so a handler reading Title still
                // sees the old value; the setters below behave the same.
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
                mTitle = value;
            }
        }
    
  

        private double mStart;
        public double Start
        {
            get { return mStart; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Start"));
                mStart = value;
            }
        }

        private double mEnd;
        public double End
        {
            get { return mEnd; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("End"));
                mEnd = value;
            }
        }

        private double mInterval;
        public double Interval
        {
            get { return mInterval; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Interval"));
                mInterval = value;
            }
        }
        /// <summary>
        /// Always reports true; the setter ignores assigned values.
        /// </summary>
        private Nullable<bool> allSelected = true;
        public Nullable<bool> AllSelected
        {
            get
            {
                return allSelected;
            }
            set
            {
            }
        }

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
