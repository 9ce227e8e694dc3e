/*
 * Holds a bindable title together with a start, an end and an interval. Each of these setters
 * stores its value and then raises PropertyChanged with that property's name. AllSelected starts
 * as true.
 */
using System;
using System.ComponentModel;

namespace ResultReader.DTO
{
    public class MovieTimeDTO:INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by every setter through OnPropertyChanged, with the property's name as the
        /// argument.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        

          private string mTitle = "";
        public string Title
        {
            get { return mTitle; }
            set
            {
                // The field is stored before the event is raised, so a handler reading Title sees
                // the new value; the setters below behave the same.
                mTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            }
        }
    
  

        private double mStart;
        public double Start
        {
            get { return mStart; }
            set
            {
                mStart = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Start"));
            }
        }

        private double mEnd;
        public double End
        {
            get { return mEnd; }
            set
            {
                mEnd = value;
                OnPropertyChanged(new PropertyChangedEventArgs("End"));
            }
        }

        private double mInterval;
        public double Interval
        {
            get { return mInterval; }
            set
            {
                mInterval = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Interval"));
            }
        }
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

        /// <summary>
        /// Raises only when there is at least one subscriber; it is public, so callers can raise a
        /// change for any name.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
