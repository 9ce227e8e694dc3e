/*
 * Holds what was read from one results file and keeps two three-state "select all" values, one
 * over the time titles and one over the movie pipes, in step with the items they summarise.
 * Assigning RoisCollection or MovieRoisCollection subscribes to each item's PropertyChanged and
 * caches the current aggregate. Each handler recomputes the aggregate on a relevant change and
 * raises PropertyChanged only when it differs from the cache. The aggregate getters read those
 * collections, so they need them assigned first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ResultReader.DTO
{
    public class ResultsDTO : INotifyPropertyChanged
    {
        private ObservableCollection<RoisDTO> mRoisCollection;
        private ObservableCollection<MovieRoisDTO> mMovieRoisCollection;
        private ObservableCollection<RoisDTO> mEnvelopeCollection;
        private string mFilePath;
        /// <summary>
        /// Last aggregate values reported; the handlers compare against these so a change is raised
        /// only when the three-state value actually moves.
        /// </summary>
        private bool? mAllSelected;
        private bool? mAllMSelected;

        public ObservableCollection<RoisDTO> RoisCollection
        {
            get { return mRoisCollection; }
            set
            {
                mRoisCollection = value;
                // Every tick of a time title may change AllSelected.
                foreach (TitlesDTO title in mRoisCollection.SelectMany(rois => rois.Titles))
                {
                    title.PropertyChanged += new PropertyChangedEventHandler(title_PropertyChanged);
                }
                // Written directly, not through OnPropertyChanged, so assigning the collection
                // raises no event.
                mAllSelected = AllSelected;
            }
        }
        public ObservableCollection<MovieRoisDTO> MovieRoisCollection
        {
            get { return mMovieRoisCollection; }
            set
            {
                mMovieRoisCollection = value;
                foreach (MovieRoisDTO movieRois in mMovieRoisCollection)
                {
                    movieRois.PropertyChanged += new PropertyChangedEventHandler(movieRois_PropertyChanged);
                }
                mAllMSelected = AllMSelected;
            }
        }

        /// <summary>
        /// True when every time title is ticked, false when none is (or there are none), null
        /// between. Setting true or false ticks or unticks them all; null is ignored.
        /// </summary>
        public bool? AllSelected
        {
            // Flattens every region's titles into their IsDrawn flags.
            get { return allOrNone(mRoisCollection.SelectMany(rois => rois.Titles).Select(title => (bool?)title.IsDrawn)); }
            set
            {
                if (value.HasValue)
                {
                    foreach (TitlesDTO title in mRoisCollection.SelectMany(rois => rois.Titles))
                    {
                        // If each assignment raises its IsDrawn change, title_PropertyChanged runs
                        // once per title. Going from three unticked titles to all ticked then
                        // reports null after the first and true after the last.
                        title.IsDrawn = value.Value;
                    }
                }
            }
        }

        /// <summary>
        /// The same over the pipes' own AllSelected; setting it sets theirs.
        /// </summary>
        public bool? AllMSelected
        {
            // A pipe whose own value is null makes this null, since it matches neither all-false
            // nor all-true.
            get { return allOrNone(mMovieRoisCollection.Select(movieRois => movieRois.AllSelected)); }
            set
            {
                if (value.HasValue)
                {
                    foreach (MovieRoisDTO movieRois in mMovieRoisCollection)
                    {
                        movieRois.AllSelected = value;
                    }
                }
            }
        }

        /// <summary>
        /// An empty sequence satisfies the first All and gives false. The lazy sequence is
        /// enumerated again for each All, re-reading the current flags. For example, true, true
        /// gives true, and true, false gives null.
        /// </summary>
        private static bool? allOrNone(IEnumerable<bool?> values)
        {
            if (values.All(value => value == false))
            {
                return false;
            }
            if (values.All(value => value == true))
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// The 'All' boxes are told only when the three-state value changes.
        /// </summary>
        private void title_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsDrawn" && AllSelected != mAllSelected)
            {
                mAllSelected = AllSelected;
                OnPropertyChanged(new PropertyChangedEventArgs("AllSelected"));
            }
        }

        private void movieRois_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AllSelected" && AllMSelected != mAllMSelected)
            {
                mAllMSelected = AllMSelected;
                OnPropertyChanged(new PropertyChangedEventArgs("AllMSelected"));
            }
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
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Nothing is raised when no handler is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
