/*
 * Holds a file path for display binding and derives a shortened form of it, raising a change
 * notification for that shortened form whenever Path is assigned.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace ExcelResultsReaderStandalone
{
    public class folder : INotifyPropertyChanged
    {
        private string path;
        private string shortPath;

        public folder()
        {
            this.path = "";
        }

        public string Path
        {
            get { return path; }
            set { 
                path = value;
                // Assigning ShortPath is what recomputes the display form, and it rewrites from
                // the stored path field, so path must be set first.
                ShortPath = value;
            }
        }

        public string ShortPath
        {
            get { return shortPath; }
            set
            {
                if (value != "")
                {
                    string directory = System.IO.Path.GetDirectoryName(value);
                    string root = System.IO.Path.GetPathRoot(value);
                    // GetDirectoryName returns null for a root such as C:\, and that path is then
                    // shown unchanged.
                    if (directory != null)
                    {
                        if (!root.Equals(directory))
                        {
                            // For C:\data\run\out.xls the directory C:\data\run differs from the
                            // root C:\, so the result is C:\...\out.xls.
                            shortPath = path.Replace(directory, root + "...");
                        }
                        else
                        {
                            shortPath = path;
                        }
                    }
                    else
                    {
                        shortPath = path;
                    }
                }
                else
                {
                    // An empty path gives a null display form, not an empty string.
                    shortPath = null;
                }
                OnPropertyChanged(new PropertyChangedEventArgs("ShortPath"));
            }
        }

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
