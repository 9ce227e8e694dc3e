using System.Collections.Generic;
using System.ComponentModel;
using ResultReader.DTO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The movie DTOs that the viewers bind to; TitlesDTO and AxisDTO need WPF and are not run here.
    /// </summary>
    public class ResultReaderTests
    {
        [Fact]
        public void ListenersReadTheNewValueWhenNotified()
        {
            List<object> read = new List<object>();
            MovieTimeDTO time = new MovieTimeDTO();
            time.PropertyChanged += (s, e) => read.Add(typeof(MovieTimeDTO).GetProperty(e.PropertyName).GetValue(s));
            time.Title = "s";
            time.Start = 0.5;
            time.End = 2;
            time.Interval = 0.25;
            MovieXDataDTO xData = new MovieXDataDTO();
            xData.PropertyChanged += (s, e) => read.Add(typeof(MovieXDataDTO).GetProperty(e.PropertyName).GetValue(s));
            xData.MovieRoisPk = 2;
            xData.Title = "Distance (m)";
            xData.NumberOfDataItemsInSet = 5;
            xData.PipeLength = 100.0;
            Assert.Equal(new object[] { "s", 0.5, 2.0, 0.25, 2, "Distance (m)", 5, 100.0 }, read);
        }
    }
}
