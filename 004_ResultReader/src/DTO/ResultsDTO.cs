using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ResultReader.DTO
{
    /// <summary>
    /// Root object for one loaded file, holding the region, movie and envelope collections.
    /// </summary>
    public class ResultsDTO : INotifyPropertyChanged
    {
        private ObservableCollection<RoisDTO> mRoisCollection;
        private ObservableCollection<MovieRoisDTO> mMovieRoisCollection;
        private ObservableCollection<RoisDTO> mEnvelopeCollection;
        private string mFilePath;
        

        /// <summary>
        /// These setters do not raise PropertyChanged, so bindings are not told when a collection
        /// is replaced.
        /// </summary>
        public ObservableCollection<RoisDTO> RoisCollection
        {
            get { return mRoisCollection; }
            set { mRoisCollection = value; }
        }
        public ObservableCollection<MovieRoisDTO> MovieRoisCollection
        {
            get { return mMovieRoisCollection; }
            set { mMovieRoisCollection = value; }
        }
        /// <summary>
        /// Empty when the file has no envelopes; holds regions without titles unless exactly two
        /// were found.
        /// </summary>
        public ObservableCollection<RoisDTO> EnvelopeCollection
        {
            get { return mEnvelopeCollection; }
            set { mEnvelopeCollection = value; }
        }
        public string FilePath
        {
            get { return mFilePath; }
            set { mFilePath = value; }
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
