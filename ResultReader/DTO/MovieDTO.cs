/*
 * A movie data object that, as shown, carries only property-change notification for binding and
 * declares no data properties.
 */
using System.ComponentModel;

namespace ResultReader.DTO {
    public class MovieDTO : INotifyPropertyChanged {
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (PropertyChanged != null)
                PropertyChanged( this, e );
        }
        #endregion
    }
}
