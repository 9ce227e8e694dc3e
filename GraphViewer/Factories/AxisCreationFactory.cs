/*
 * Builds axes for the toolkit chart from the AxisDTO objects carried by a TitlesDTO, and caches
 * one axis per AxisDTO key so that every series sharing a key shares the same axis object. Each
 * new axis gets the DTO as its DataContext, plus two-way bindings for position, title, grid lines,
 * visibility, minimum and maximum, so an edit on either side flows to the other. Y axes also bind
 * Interval and get a label number format that is rebuilt whenever the DTO's Places property
 * changes; X axes get neither.
 */
using GraphViewer.Axis;
using GraphViewer.Converters;
using ResultReader.DTO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;

namespace GraphViewer.Factories
{
    public static class AxisCreationFactory
    {
        /// <summary>
        /// This cache is shared by GetXAxis and GetYAxis for the whole process. A key created by
        /// one method is returned unchanged by the other, and no entry is ever removed.
        /// </summary>
        private static Dictionary<string, LinearAxisMinorTicks> mAxis = new Dictionary<string, LinearAxisMinorTicks>();

        public static LinearAxis GetYAxis(TitlesDTO lTitlesItem)
        {
            string lKey = lTitlesItem.YData.key;
            LinearAxisMinorTicks laxis = null;
            // On a cache hit the passed TitlesDTO is otherwise ignored, so its YData does not
            // become the axis DataContext and gets no Places handler.
            if (mAxis.ContainsKey(lKey))
            {
                laxis = mAxis[lKey];
            }
            else
            {
                // The position is written into the DTO before the binding exists, so the two-way
                // Location binding starts from the factory's default Y position.
                lTitlesItem.YData.AxisPosition = ResultReader.Factories.DataDtoFactory.YAxisPosition;

                laxis = new LinearAxisMinorTicks();
                //DataContext定义为YData
                laxis.DataContext = lTitlesItem.YData;

                //网格线订义为resource中的资源
                laxis.GridLineStyle = Application.Current.Resources["gridLineStyle"] as Style;

                //坐标轴刻度小号样式
                setAxisLableStyle(lTitlesItem.YData, laxis);

                //将Y轴坐标的Location与轴对象的Location绑定，以便于动态的改变坐标的位置。
                Binding locBinding = new Binding();
                // None of these bindings sets a Source, so each one resolves against the
                // DataContext assigned above.
                locBinding.Path = new PropertyPath("AxisPosition");
                locBinding.Mode = BindingMode.TwoWay;
                locBinding.Converter = new AxisLocationConverter();
                laxis.SetBinding(System.Windows.Controls.DataVisualization.Charting.Axis.LocationProperty, locBinding);

                //将Title属性与坐标的AxisTitle绑定， 以便于动态的改变坐标的名字
                Binding titleBinding = new Binding();
                titleBinding.Path = new PropertyPath("AxisTitle");
                titleBinding.Mode = BindingMode.TwoWay;
                laxis.SetBinding(DisplayAxis.TitleProperty, titleBinding);

                //将ShowGridLInesProperty与坐标的ShowGrid绑定， 以便于动态的改变坐标否要绘制Grid
                Binding showGridLineBinding = new Binding();
                showGridLineBinding.Path = new PropertyPath("ShowGrid");
                showGridLineBinding.Mode = BindingMode.TwoWay;
                laxis.SetBinding(DisplayAxis.ShowGridLinesProperty, showGridLineBinding);

                //将显示与否与轴的ShowAxis绑定到一起
                Binding axisVisibility = new Binding();
                axisVisibility.Path = new PropertyPath("ShowAxis");
                axisVisibility.Mode = BindingMode.TwoWay;
                axisVisibility.Converter = new AxisShowConverter();
                laxis.SetBinding(UIElement.VisibilityProperty, axisVisibility);

                //绑定坐标的最小值
                Binding startBind = new Binding();
                startBind.Path = new PropertyPath("Start");
                startBind.Mode = BindingMode.TwoWay;
                laxis.SetBinding(NumericAxis.MinimumProperty, startBind);

                //绑定坐标的最大值
                Binding EndBind = new Binding();
                EndBind.Path = new PropertyPath("End");
                EndBind.Mode = BindingMode.TwoWay;
                laxis.SetBinding(NumericAxis.MaximumProperty, EndBind);

                //将Y轴的间距绑定到Axis的Interval属性，
                Binding intervalBinding = new Binding();
                intervalBinding.Path = new PropertyPath("Interval");
                intervalBinding.Mode = BindingMode.TwoWay;
                laxis.SetBinding(LinearAxis.IntervalProperty, intervalBinding);

                //坐标轴Title的样式
                laxis.TitleStyle = Application.Current.Resources["axisTitleStyle"] as Style;

                laxis.Orientation = AxisOrientation.Y;
                // The axis is cached before the handler is attached, and axisDTO_PropertyChanged
                // finds it again by this same key.
                mAxis.Add(lKey, laxis);
                // Only Y axes subscribe, so a later change to Places reformats Y labels but never
                // X labels.
                lTitlesItem.YData.PropertyChanged += new PropertyChangedEventHandler(axisDTO_PropertyChanged);

            }
            return laxis;
        }

        /// <summary>
        /// 给坐标轴刻度添加样式
        /// </summary>
        /// <param name="axisDTO"></param>
        /// <param name="laxis"></param>
        private static void setAxisLableStyle(AxisDTO axisDTO, LinearAxis laxis)
        {
            // The doubled braces are escapes, so Places 2 yields the format string "{0:F2}", and a
            // label value of 3.14159 then shows as 3.14.
            string format = string.Format("{{0:F{0}}}", axisDTO.Places); 
            Style baseStyle = Application.Current.Resources["axisLableStyleTest"] as Style;
            // A new Style based on the resource style replaces AxisLabelStyle each time, since WPF
            // seals a Style once it is in use and its setters can no longer be changed.
            Style newStyle = new Style(typeof(AxisLabel), baseStyle);
            newStyle.Setters.Add(new Setter
            {
                Property = AxisLabel.StringFormatProperty, Value = format
            });
            laxis.AxisLabelStyle = newStyle;
        }

        static void axisDTO_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Places change matters here, compared ignoring case; a sender whose key has no
            // cached axis is ignored.
            if (e.PropertyName.Equals("Places", System.StringComparison.CurrentCultureIgnoreCase))
            {
                AxisDTO axisDTO = sender as AxisDTO;
                string key = axisDTO.key;
                if (mAxis.ContainsKey(key))
                {
                    LinearAxis laxis = mAxis[key];
                    setAxisLableStyle(axisDTO, laxis);
                }
            }
        }

        public static LinearAxis GetXAxis(TitlesDTO lTitlesItem)
        {
            string lKey = lTitlesItem.XData.key;
            LinearAxisMinorTicks laxis = null;
            if (mAxis.ContainsKey(lKey))
            {
                laxis = mAxis[lKey];
            }
            else
            {
                // As for the Y axis, the default X position is stored in the DTO first, so the
                // two-way Location binding starts from it.
                lTitlesItem.XData.AxisPosition = ResultReader.Factories.DataDtoFactory.XAxisPosition;

                laxis = new LinearAxisMinorTicks();
                laxis.GridLineStyle = Application.Current.Resources["gridLineStyle"] as Style;
                laxis.Orientation = AxisOrientation.X;

                //将X轴坐标的Location与轴对象的Location绑定，以便于动态的改变坐标的位置。
                Binding locBinding = new Binding();
                locBinding.Path = new PropertyPath("AxisPosition");
                locBinding.Mode = BindingMode.TwoWay;
                locBinding.Converter = new AxisLocationConverter();
                laxis.SetBinding(System.Windows.Controls.DataVisualization.Charting.Axis.LocationProperty, locBinding);

                //将Title属性与坐标的AxisTitle绑定， 以便于动态的改变坐标的名字
                Binding titleBinding = new Binding();
                titleBinding.Path = new PropertyPath("AxisTitle");
                titleBinding.Mode = BindingMode.TwoWay;
                laxis.SetBinding(DisplayAxis.TitleProperty, titleBinding);

                //将ShowGridLInesProperty与坐标的ShowGrid绑定， 以便于动态的改变坐标否要绘制Grid
                Binding showGridLineBinding = new Binding();
                showGridLineBinding.Path = new PropertyPath("ShowGrid");
                showGridLineBinding.Mode = BindingMode.TwoWay;
                laxis.SetBinding(DisplayAxis.ShowGridLinesProperty, showGridLineBinding);

                Binding axisVisibility = new Binding();
                axisVisibility.Path = new PropertyPath("ShowAxis");
                axisVisibility.Mode = BindingMode.TwoWay;
                axisVisibility.Converter = new AxisShowConverter();
                laxis.SetBinding(UIElement.VisibilityProperty, axisVisibility);

                //绑定坐标的最小值
                Binding startBind = new Binding();
                startBind.Path = new PropertyPath("Start");
                startBind.Mode = BindingMode.TwoWay;
                laxis.SetBinding(NumericAxis.MinimumProperty, startBind);

                //绑定坐标的最大值
                Binding EndBind = new Binding();
                EndBind.Path = new PropertyPath("End");
                EndBind.Mode = BindingMode.TwoWay;
                laxis.SetBinding(NumericAxis.MaximumProperty, EndBind);

                //坐标轴Title的样式
                laxis.TitleStyle = Application.Current.Resources["axisTitleStyle"] as Style;

                // The DataContext is assigned after the bindings here; source-less bindings pick
                // it up whenever it is set, so this order differs from GetYAxis without changing
                // the result.
                laxis.DataContext = lTitlesItem.XData;
                mAxis.Add(lKey, laxis);
            }
            return laxis;
        }
    }

}
