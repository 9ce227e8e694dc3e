/*
 * Holds a bindable movie ROI key, a title, a count of data items and a pipe length, each setter
 * storing and then raising PropertyChanged with that property's name. The numeric fields default
 * to -1 and the title to an empty string until assigned.
 */
using System.ComponentModel;

namespace ResultReader.DTO
{
    public class MovieXDataDTO:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private int mMovieRoisPk = -1;
        public int MovieRoisPk
        {
            get { return mMovieRoisPk; }
            set
            {
                // Each setter stores before raising its change event, so handlers see the new
                // value.
                mMovieRoisPk = value;
                OnPropertyChanged(new PropertyChangedEventArgs("MovieRoisPk"));
            }
        }

        private string mTitle = "";
        public string Title
        {
            get { return mTitle; }
            set
            {
                mTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
            }
        }

        /// <summary>
        /// Stays -1 until the setter is called.
        /// </summary>
        private int mNumberOfDataItemsInSet = -1;

        public int NumberOfDataItemsInSet
        {
            get { return mNumberOfDataItemsInSet; }
            set
            {
                mNumberOfDataItemsInSet = value;
                OnPropertyChanged(new PropertyChangedEventArgs("NumberOfDataItemsInSet"));
            }
        }

        /// <summary>
        /// Stays -1 until the setter is called.
        /// </summary>
        private double mPipeLength = -1;

        public double PipeLength
        {
            get { return mPipeLength; }
            set
            {
                mPipeLength = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PipeLength"));
            }
        }

        /// <summary>
        /// Raises only when there is at least one subscriber; being public, it lets callers raise a
        /// change for any name.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
