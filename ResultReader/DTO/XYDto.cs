/*
 * A single chart point whose X and Y each raise PropertyChanged when assigned, so a bound plot can
 * follow edits to individual points.
 */
using System.ComponentModel;

namespace ResultReader.DTO
{
    public class XYDto : INotifyPropertyChanged
    {
    	private double mX;
    	private double mY;

    	public double X
    	{
    		get { return mX; }
    		set
    		{
    			// Notification fires on every assignment, even when the value is unchanged.
    			mX = value;
    			OnPropertyChanged(new PropertyChangedEventArgs("X"));
    		}
    	}

    	public double Y
    	{
    		get { return mY; }
    		set
    		{
    			mY = value;
    			OnPropertyChanged(new PropertyChangedEventArgs("Y"));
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
}
