// Stand-in for the chart library (assembly System.Windows.Controls.DataVisualization.Toolkit)
// whose controls GraphViewer's XAML and code name. A renderer can't be had here: this plain
// stand-in holds the properties the project sets and reads, and draws nothing.
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// A chart: its series (its content in XAML) and axes, and the title, legend and area styles
    /// that its template binds.
    /// </summary>
    [ContentProperty("Series")]
    public class Chart : Control
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Chart));
        public static readonly DependencyProperty TitleStyleProperty =
            DependencyProperty.Register("TitleStyle", typeof(Style), typeof(Chart));
        public static readonly DependencyProperty LegendTitleProperty =
            DependencyProperty.Register("LegendTitle", typeof(object), typeof(Chart));
        public static readonly DependencyProperty LegendStyleProperty =
            DependencyProperty.Register("LegendStyle", typeof(Style), typeof(Chart));
        public static readonly DependencyProperty ChartAreaStyleProperty =
            DependencyProperty.Register("ChartAreaStyle", typeof(Style), typeof(Chart));
        public static readonly DependencyProperty PlotAreaStyleProperty =
            DependencyProperty.Register("PlotAreaStyle", typeof(Style), typeof(Chart));

        private ObservableCollection<ISeries> mSeries = new ObservableCollection<ISeries>();
        private ObservableCollection<Axis> mAxes = new ObservableCollection<Axis>();

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Style TitleStyle
        {
            get { return (Style)GetValue(TitleStyleProperty); }
            set { SetValue(TitleStyleProperty, value); }
        }

        public object LegendTitle
        {
            get { return GetValue(LegendTitleProperty); }
            set { SetValue(LegendTitleProperty, value); }
        }

        public Style LegendStyle
        {
            get { return (Style)GetValue(LegendStyleProperty); }
            set { SetValue(LegendStyleProperty, value); }
        }

        public Style ChartAreaStyle
        {
            get { return (Style)GetValue(ChartAreaStyleProperty); }
            set { SetValue(ChartAreaStyleProperty, value); }
        }

        public Style PlotAreaStyle
        {
            get { return (Style)GetValue(PlotAreaStyleProperty); }
            set { SetValue(PlotAreaStyleProperty, value); }
        }

        public ObservableCollection<ISeries> Series
        {
            get { return mSeries; }
        }

        public ObservableCollection<Axis> Axes
        {
            get { return mAxes; }
        }
    }
}
