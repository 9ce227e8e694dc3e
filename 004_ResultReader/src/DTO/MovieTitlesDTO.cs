using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ResultReader.DTO
{
    /// <summary>
    /// One title within a movie ROI. Pk counts from 1 inside each ROI block.
    /// </summary>
    public class MovieTitlesDTO : INotifyPropertyChanged
    {
        private int mPk = -1;
        private ObservableCollection<TitlesDTO> mDistanceGraphDTO = new ObservableCollection<TitlesDTO>();
        private  MovieRoisDTO mMovieRois;
        private int mMovieRoisPk = -1;
        private string mTitle = "";

        public ObservableCollection<TitlesDTO> DistanceGraphDTOs {
            get { return mDistanceGraphDTO; }
        }

        #region public properties
        public int Pk {
            get { return mPk; }
            // PropertyChanged fires before the field is assigned, so a handler that reads the
            // property sees the old value.
            set { OnPropertyChanged( new PropertyChangedEventArgs( "Pk" ) );
            mPk = value; }
        }

        public MovieRoisDTO MovieRois {
            get { return mMovieRois; }
            set { mMovieRois = value; }
        }

        public int MovieRoisPk {
            get { return mMovieRoisPk; }
            set {
                OnPropertyChanged( new PropertyChangedEventArgs( "MovieRoisPk" ) );
            mMovieRoisPk = value;}
        }

        public string Title {
            get { return mTitle; }
            set { OnPropertyChanged( new PropertyChangedEventArgs( "Title" ) );
            mTitle = value;}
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
