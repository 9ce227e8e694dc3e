using System.ComponentModel;

namespace ResultReader.DTO
{
    /// <summary>
    /// Axis settings for a distance region: its key, title, item count and length, with -1 meaning
    /// not set.
    /// </summary>
    public class MovieXDataDTO:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private int mMovieRoisPk = -1;
        public int MovieRoisPk
        {
            get { return mMovieRoisPk; }
            set
            {
                // Each setter raises its change event before storing, so handlers see the old
                // value.
                OnPropertyChanged(new PropertyChangedEventArgs("MovieRoisPk"));
                mMovieRoisPk = value;
            }
        }

        private string mTitle = "";
        public string Title
        {
            get { return mTitle; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Title"));
                mTitle = value;
            }
        }

        /// <summary>
        /// -1 until set, so a reader can tell an unset count from a real value of zero.
        /// </summary>
        private int mNumberOfDataItemsInSet = -1;

        public int NumberOfDataItemsInSet
        {
            get { return mNumberOfDataItemsInSet; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("NumberOfDataItemsInSet"));
                mNumberOfDataItemsInSet = value;
            }
        }

        private double mPipeLength = -1;

        public double PipeLength
        {
            get { return mPipeLength; }
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("PipeLength"));
                mPipeLength = value;
            }
        }

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
