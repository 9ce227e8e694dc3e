using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ResultReader.DTO {
    /// <summary>
    /// Title is the stored prefix followed by PipeNumber, so setting Title changes only that
    /// prefix.
    /// </summary>
    public class MovieRoisDTO : INotifyPropertyChanged {
        private string mTitle = "Pipe ";
        public string Title {
            get { return mTitle+mPipeNumber; }
            set { mTitle = value; OnPropertyChanged( new PropertyChangedEventArgs( "Title" ) ); }
        }
        private ResultsDTO mResults;
        public ResultsDTO Results {
            get { return mResults; }
            set { mResults = value; }
        }

        private MovieTimeDTO mTime;
        public MovieTimeDTO Time {
            get { return mTime; }
            set { mTime = value; }
        }

        private ObservableCollection<MovieXDataDTO> mXData;
        public ObservableCollection<MovieXDataDTO> XData {
            get { return mXData; }
            set { mXData = value; }
        }

        private ObservableCollection<MovieTitlesDTO> mTitles;
        public ObservableCollection<MovieTitlesDTO> Titles {
            get { return mTitles; }
            set { mTitles = value; OnPropertyChanged( new PropertyChangedEventArgs( "Titles" ) ); }
        }

        private int mPK;
        public int PK {
            get { return mPK; }
            set { mPK = value; OnPropertyChanged( new PropertyChangedEventArgs( "PK" ) ); }
        }

        private string  mPipeNumber;
        public string PipeNumber {
            get { return mPipeNumber; }
            set { mPipeNumber = value; OnPropertyChanged( new PropertyChangedEventArgs( "PipeNumber" ) ); }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (PropertyChanged != null)
                PropertyChanged( this, e );
        }
        #endregion
    }
}
