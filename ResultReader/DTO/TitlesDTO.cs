/*
 * Describes one plotted curve: its title, owning region, axis data and XY points, plus display
 * settings such as colour, line style and thickness. It also maintains high and low horizontal
 * reference lines, each stored as a two-point series spanning an X range. Setting HighValue or
 * LowValue, initialising from the X axis, or zooming rebuilds them. Property changes are announced
 * through PropertyChanged only while NotifyChanged is true.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace ResultReader.DTO
{
	public class TitlesDTO : INotifyPropertyChanged
	{
		private string mTitle;
		private int mPK;
		private int mRoisKey;
		private AxisDTO mXData;
		private AxisDTO mYData;
		private ObservableCollection<XYDto> mXYData;
		private RoisDTO mRoisDTO;
		private SolidColorBrush mColour;
		/// <summary>
		/// When false, OnPropertyChanged raises nothing, so many properties can be set without one
		/// notification each.
		/// </summary>
		public bool NotifyChanged { get; set; }
		private bool mIsDrawn = true;
		/// <summary>
		/// The high and low series are created once and refilled in place by Clear and Add, unless
		/// their setters replace them.
		/// </summary>
		private ObservableCollection<XYDto> mXYHighData = new ObservableCollection<XYDto>();
		private ObservableCollection<XYDto> mXYLowData = new ObservableCollection<XYDto>();
		private bool mShowHigh;
		private bool mShowLow;
		private string mLineStyle = "";
		/// <summary>
		/// Lines default to thickness 1 and control points to full opacity.
		/// </summary>
		private int mLineThickness = 1;
		private double contolPointOpacity = 1;
		private double mHighValue;
		private double mLowValue;
		private string mHighLowStyle = "";
		private int mHighLowThickness = 1;
		public bool isHighLowNotSet { get; set; }

		public TitlesDTO()
			: base()
		{
			isHighLowNotSet = false;
			NotifyChanged = true;
		}

		public RoisDTO RoisDTO
		{
			get { return mRoisDTO; }
			set { mRoisDTO = value; }
		}

		public SolidColorBrush Colour
		{
			get { return mColour; }
			set { 
				mColour = value;
				OnPropertyChanged(new PropertyChangedEventArgs("Colour"));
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
		public int RoisKey
		{
			get { return mRoisKey; }
			set
			{
				mRoisKey = value;
				OnPropertyChanged(new PropertyChangedEventArgs("RoisKey"));
			}
		}
		public AxisDTO YData
		{
			get { return mYData; }
			set
			{
				mYData = value;
				OnPropertyChanged(new PropertyChangedEventArgs("YData"));
			}
		}

		public AxisDTO XData
		{
			get { return mXData; }
			set
			{
				mXData = value;
				OnPropertyChanged(new PropertyChangedEventArgs("XData"));
			}
		}

		public ObservableCollection<XYDto> XYData
		{
			get { return mXYData; }
			set
			{
				mXYData = value;
				OnPropertyChanged(new PropertyChangedEventArgs("XYData"));
			}
		}

		public ObservableCollection<XYDto> XYHighData
		{
			get { return mXYHighData; }
			set 
			{
				mXYHighData = value;
				OnPropertyChanged(new PropertyChangedEventArgs("XYHighData"));
			}
		}

		public ObservableCollection<XYDto> XYLowData
		{
			get { return mXYLowData; }
			set 
			{ 
				mXYLowData = value;
				OnPropertyChanged(new PropertyChangedEventArgs("XYLowData"));
			}
		}

		public int PK
		{
			get { return mPK; }
			set
			{
				mPK = value;
				OnPropertyChanged(new PropertyChangedEventArgs("PK"));
			}
		}

		public bool IsDrawn
		{
			get { return mIsDrawn; }
			set
			{
				mIsDrawn = value;
				OnPropertyChanged(new PropertyChangedEventArgs("IsDrawn"));
			}
		}

		public bool ShowHigh
		{
			get { return mShowHigh; }
			set
			{
				mShowHigh = value;
				OnPropertyChanged(new PropertyChangedEventArgs("ShowHigh"));
			}
		}

		public bool ShowLow
		{
			get { return mShowLow; }
			set
			{
				mShowLow = value;
				OnPropertyChanged(new PropertyChangedEventArgs("ShowLow"));
			}
		}

		public string LineStyle
		{
			get { return mLineStyle; }
			set
			{
				mLineStyle = value;
				OnPropertyChanged(new PropertyChangedEventArgs("LineStyle"));
			}
		}

		public int LineThickness
		{
			get { return mLineThickness; }
			set
			{
				mLineThickness = value;
				OnPropertyChanged(new PropertyChangedEventArgs("LineThickness"));
			}
		}

		public double ContolPointOpacity
		{
			get { return contolPointOpacity; }
			set
			{
				contolPointOpacity = value;
				OnPropertyChanged(new PropertyChangedEventArgs("ContolPointOpacity"));
			}
		}

		/// <summary>
		/// X span of the high and low lines. It stays zero until InitialiseHighLowData or
		/// fixHighLowForZoom sets it, so lines built earlier span 0 to 0.
		/// </summary>
		private double mMinX;
		private double mMaxX;

		public double HighValue
		{
			get { return mHighValue; }
			set
			{
				// The line series is rebuilt before the notification, so listeners see the updated
				// points.
				mHighValue = value;
				CreateHighData();
				OnPropertyChanged(new PropertyChangedEventArgs("HighValue"));
			}
		}

		public double LowValue
		{
			get { return mLowValue; }
			set
			{
				mLowValue = value;
				CreateLowData();
				OnPropertyChanged(new PropertyChangedEventArgs("LowValue"));
			}
		}

		public string HighLowStyle
		{
			get { return mHighLowStyle; }
			set
			{
				mHighLowStyle = value;
				OnPropertyChanged(new PropertyChangedEventArgs("HighLowStyle"));
			}
		}

		public int HighLowThickness
		{
			get { return mHighLowThickness; }
			set
			{
				mHighLowThickness = value;
				OnPropertyChanged(new PropertyChangedEventArgs("HighLowThickness"));
			}
		}

		// Declare the event 
		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// Both a subscriber and NotifyChanged are required before anything is raised.
			if (PropertyChanged != null && NotifyChanged)
			{
				PropertyChanged(this, e);
			}
		}

		/// <summary>
		/// Requires XData to be set. Spans both lines from the X axis's Start to its End and
		/// rebuilds them.
		/// </summary>
		public void InitialiseHighLowData()
		{
			mMinX = this.XData.Start;
			mMaxX = this.XData.End;
			CreateHighData();
			CreateLowData();

		}

		/// <summary>
		/// With a span of 0 to 10 and HighValue 5, the series becomes (0,5) and (10,5), a flat line
		/// across the span.
		/// </summary>
		internal void CreateHighData()
		{
			XYDto high1 = new XYDto();
			XYDto high2 = new XYDto();

			high1.X = mMinX;
			high2.X = mMaxX;
			high1.Y = HighValue;
			high2.Y = HighValue;
			mXYHighData.Clear();
			mXYHighData.Add(high1);
			mXYHighData.Add(high2);
		}

		internal void CreateLowData()
		{
			XYDto low1 = new XYDto();
			XYDto low2 = new XYDto();

			low1.X = mMinX;
			low2.X = mMaxX;
			low1.Y = LowValue;
			low2.Y = LowValue;
			mXYLowData.Clear();
			mXYLowData.Add(low1);
			mXYLowData.Add(low2);
		}

		/// <summary>
		/// Resets the span of both lines to the visible X range after a zoom, keeping their Y
		/// values.
		/// </summary>
		public void fixHighLowForZoom(double minX, double maxX)
		{
			mMinX = minX;
			mMaxX = maxX;
			CreateHighData();
			CreateLowData();
		}
	}
}
