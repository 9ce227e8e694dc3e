/*
 * Groups distance-graph titles and keeps a tri-state AllSelected in step with their IsDrawn flags.
 * Add subscribes to each title's change events and counts the title as selected. On each IsDrawn
 * change, e_PropertyChanged adjusts the count, recomputes AllSelected as true for all, false for
 * none and null for some, raises AllSelected only if it changed, and always raises NumberSelected.
 * Setting AllSelected to true or false pushes that value to every title through select.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace ResultReader.DTO
{
    public class MovieTitlesDTO:INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        private int mPk = -1;
        public int Pk
        {
            get { return mPk; }
            set
            {
                mPk =  value;
                OnPropertyChanged(new PropertyChangedEventArgs("Pk"));
            }
        }
      
       

        private ObservableCollection<TitlesDTO> mDistanceGraphDTO = new  ObservableCollection<TitlesDTO>();
        public ObservableCollection<TitlesDTO> DistanceGraphDTOs
        {
            get { return mDistanceGraphDTO; }
        }

        /// <summary>
        /// Counts every added title as selected; AllSelected keeps its value until an IsDrawn
        /// change arrives.
        /// </summary>
        public void Add(TitlesDTO title)
        {
            mDistanceGraphDTO.Add(title);
            // The subscription is what lets later IsDrawn changes reach the count.
            title.PropertyChanged += new PropertyChangedEventHandler(e_PropertyChanged);
            numberSelected++;
            OnPropertyChanged(new PropertyChangedEventArgs("NumberSelected"));
        }
        private void e_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsDrawn")
            {
                TitlesDTO title = sender as TitlesDTO;
                if (title.IsDrawn)
                {
                    // The count is held between 0 and the number of titles, so extra events cannot
                    // push it out of range.
                    if (numberSelected != DistanceGraphDTOs.Count)
                    {
                        numberSelected++;
                    }
                }
                else
                {
                    if (numberSelected != 0)
                    {
                        numberSelected--;
                    }
                }
                // Keeps the state from before this change, exposed through Previous.
                previous = allSelected;
                // With 3 titles, a count of 3 gives true, 0 gives false, and 2 gives null.
                if (numberSelected == DistanceGraphDTOs.Count)
                {
                    allSelected = true;
                }
                else
                {
                    if (numberSelected == 0)
                    {
                        allSelected = false;
                    }
                    else
                    {
                        allSelected = null;
                    }
                }
                if (allSelected != previous )
                {
                    OnPropertyChanged(new PropertyChangedEventArgs("AllSelected"));
                }
                OnPropertyChanged(new PropertyChangedEventArgs("NumberSelected"));
            }
        }
        private int mMovieRoisPk = -1;

        public int MovieRoisPk
        {
            get { return mMovieRoisPk; }
            set {
            mMovieRoisPk = value;
            OnPropertyChanged(new PropertyChangedEventArgs("MovieRoisPk"));
            }
        }

        private MovieRoisDTO mMovieRois;

        public MovieRoisDTO MovieRois
        {
            get { return mMovieRois; }
            set { mMovieRois = value; }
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
        private int numberSelected;
        private Nullable<bool> allSelected = true;
        public Nullable<bool> AllSelected
        {
            get
            {
                return allSelected;
            }
            set
            {
                // Null is ignored, so the partial state only arises from the titles themselves.
                if (value != null)
                {
                    select(value.Value);
                }
            }
        }
        public int NumberSelected
        {
            get { return numberSelected; }
        }

        private Nullable<bool> previous = true;
        public Nullable<bool> Previous
        {
            get { return previous; }
        }

        /// <summary>
        /// The count is set before the titles change. If a title raises IsDrawn on the change,
        /// e_PropertyChanged hits its clamp and leaves the count alone, while AllSelected is
        /// recomputed from the new count. For example, with 3 titles and a count of 1, select(true)
        /// sets the count to 3, and AllSelected becomes true.
        /// </summary>
        private void select(bool value)
        {
            if (value == true)
            {
                numberSelected = DistanceGraphDTOs.Count;
            }
            else
            {
                numberSelected = 0;
            }
            foreach (TitlesDTO titlesDTO in DistanceGraphDTOs)
            {
                // Titles already at the value are left untouched and raise nothing.
                if (titlesDTO.IsDrawn != value)
                {
                    titlesDTO.IsDrawn = value;
                }
            }
        }

        /// <summary>
        /// Raises only when there is at least one subscriber.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
