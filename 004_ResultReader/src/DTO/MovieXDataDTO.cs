using System.ComponentModel;

namespace ResultReader.DTO {
    /// <summary>
    /// Holds the x layout of one movie data set. A value of -1 marks a field that has not been
    /// read.
    /// </summary>
    public class MovieXDataDTO : INotifyPropertyChanged {
        private int mMovieRoisPk = -1;
        private string mTitle = "";
        private int mNumberOfDataItemsInSet = -1;
        private double mPipeLength = -1;

        #region public Properties
        public int MovieRoisPk {
            get { return mMovieRoisPk; }
            set {
                OnPropertyChanged( new PropertyChangedEventArgs( "MovieRoisPk" ) );
            mMovieRoisPk = value;}
        }

        public string Title {
            get { return mTitle; }
            set {
                // PropertyChanged fires before the field is assigned, so listeners see the
                // previous value.
                OnPropertyChanged( new PropertyChangedEventArgs( "Title" ) );
            mTitle = value;}
        }
        public int NumberOfDataItemsInSet {
            get { return mNumberOfDataItemsInSet; }
            set {
                OnPropertyChanged( new PropertyChangedEventArgs( "NumberOfDataItemsInSet" ) );
            mNumberOfDataItemsInSet = value;}
        }

        public double PipeLength {
            get { return mPipeLength; }
            set {
                OnPropertyChanged( new PropertyChangedEventArgs( "PipeLength" ) );
            mPipeLength = value;}
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (PropertyChanged != null)
                PropertyChanged( this, e );
        }
        #endregion
    }
}
