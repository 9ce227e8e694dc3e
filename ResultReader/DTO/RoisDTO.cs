using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ResultReader.DTO
{
	/// <summary>
	/// One region of the results file (or one pressure envelope), with the titles of its series.
	/// </summary>
	public class RoisDTO : INotifyPropertyChanged
	{
		private int mPK;
		private string mTitle;
		private ObservableCollection<TitlesDTO> mTitles;
		private ResultsDTO mResults;

		public int PK
		{
			get { return mPK; }
			set
			{
				mPK = value;
				OnPropertyChanged(new PropertyChangedEventArgs("PK"));
			}
		}

		public string Title
		{
			get { return mTitle; }
			set
			{
				mTitle = value;
				OnPropertyChanged(new PropertyChangedEventArgs("Title"));
			}
		}

		public ObservableCollection<TitlesDTO> Titles
		{
			get { return mTitles; }
			set
			{
				mTitles = value;
				OnPropertyChanged(new PropertyChangedEventArgs("Titles"));
			}
		}

		public ResultsDTO Results
		{
			get { return mResults; }
			set { mResults = value; }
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
}
