/*
 * Groups a pipe's movie-result titles and keeps aggregate selection state across them: a tri-state
 * AllSelected, a count of fully selected titles, and the sum of each title's own selected count.
 * Assigning Titles subscribes to every title's change events and seeds the counters. Later title
 * changes update the aggregates and raise notifications. Setting AllSelected pushes the choice
 * down to each title.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ResultReader.DTO
{
	#region Movie Rois
	public class MovieRoisDTO : INotifyPropertyChanged
	{
		private string mTitle = "Pipe ";
		private ResultsDTO mResults;
		private MovieTimeDTO mTime;
		private ObservableCollection<MovieXDataDTO> mXData;
		private ObservableCollection<MovieTitlesDTO> mTitles;
		private int mPK;
		private string mPipeNumber;
		private int totalSelected;
		private int numberSelected;
		public string Title
		{
			// Title is the assigned prefix followed by the pipe number, e.g. "Pipe " and "3" give
			// "Pipe 3". Setting Title replaces only the prefix.
			get { return mTitle + mPipeNumber; }
			set { mTitle = value; OnPropertyChanged(new PropertyChangedEventArgs("Title")); }
		}

		public ResultsDTO Results
		{
			get { return mResults; }
			set { mResults = value; }
		}

		public MovieTimeDTO Time
		{
			get { return mTime; }
			set { mTime = value; }
		}

		public ObservableCollection<MovieXDataDTO> XData
		{
			get { return mXData; }
			set { mXData = value; }
		}

		public ObservableCollection<MovieTitlesDTO> Titles
		{
			get { return mTitles; }
			set 
			{ 
				mTitles = value;
				// Seeding counts every title as fully selected, matching allSelected's initial
				// true.
				numberSelected = mTitles.Count;
				totalSelected = 0;
				foreach (MovieTitlesDTO title in mTitles)
				{
					title.PropertyChanged += new PropertyChangedEventHandler(title_PropertyChanged);
					totalSelected += title.NumberSelected;
					
				}
				OnPropertyChanged(new PropertyChangedEventArgs("Titles"));
			}
		}

		

		private void title_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{

			if (e.PropertyName == "AllSelected")
			{
				MovieTitlesDTO title = sender as MovieTitlesDTO;
				if (title.AllSelected == null)
				{
					// A title becoming partly selected (null) moves numberSelected only at the
					// extremes: up from 0 to 1, or down by one from the full count when there is
					// more than one title.
					if (numberSelected == 0)
						numberSelected++;
					else if (numberSelected == mTitles.Count && mTitles.Count > 1)
						numberSelected--;
						
				}
				else if (title.AllSelected == true && numberSelected != mTitles.Count)
				{
					numberSelected++;
				}
				else if (title.AllSelected == false && numberSelected != 0)
				{
					numberSelected--;
				}

				previous = allSelected;
				// The aggregate scores each title 2 for true, 1 for partial and 0 for false. With
				// 3 titles, 6 means all selected, 0 means none, and anything else is partial.
				// AllSelected is raised only when the state differs from previous.
				int count = 0;
				foreach (MovieTitlesDTO title1 in mTitles)
				{
					if (title1.AllSelected == true)
						count = count + 2;
					else if (title1.AllSelected == null)
						count = count + 1;
					
				}
				if (count == (2* mTitles.Count))
				{
					allSelected = true;
				}
				else if (count == 0)
				{
					allSelected = false;
				}
				else
					allSelected = null;
				if (allSelected != previous)
				{
					OnPropertyChanged(new PropertyChangedEventArgs("AllSelected"));
				}
			}
			else if (e.PropertyName == "NumberSelected")
			{
				// TotalSelected is recomputed from scratch as the sum of every title's
				// NumberSelected.
				totalSelected = 0;
				foreach (MovieTitlesDTO title in Titles)
				{
					totalSelected += title.NumberSelected;
				}
				OnPropertyChanged(new PropertyChangedEventArgs("TotalSelected"));
			}	
		}

		public int PK
		{
			get { return mPK; }
			set { mPK = value; OnPropertyChanged(new PropertyChangedEventArgs("PK")); }
		}

		public string PipeNumber
		{
			get { return mPipeNumber; }
			set { 
				mPipeNumber = value;
				OnPropertyChanged(new PropertyChangedEventArgs("PipeNumber"));
			}
		}

		public int TotalSelected
		{
			get { return totalSelected; }
		}

		public int NumberSelected
		{
			get { return numberSelected; }
		}
		private bool? previous = true;
		public bool? Previous
		{
			get { return previous; }
		}

		private bool? allSelected = true;
		public bool? AllSelected
		{
			get { return allSelected; }
			set
			{
				// A null assignment is ignored, so the partial state only ever comes from
				// title_PropertyChanged.
				if (value.HasValue)
				{
					select(value.Value);
				}
			}
		}


		/// <summary>
		/// Sets the count first, then pushes the value only to titles that differ. Any AllSelected
		/// notification from those titles re-enters title_PropertyChanged. There, the checks
		/// against the title count and zero keep the count from moving past either bound.
		/// </summary>
		private void select(bool value)
		{
			if (value)
			{
				numberSelected = mTitles.Count;
			}
			else
			{
				numberSelected = 0;
			}

			foreach (MovieTitlesDTO title in mTitles)
			{
				if (title.AllSelected != value)
				{
					title.AllSelected = value;
				}
			}
		}

		// Declare the event 
		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, e);
			}
		}
	}
	#endregion
}
