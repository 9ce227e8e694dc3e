/*
 * Reacts to a title's IsDrawn flag by drawing or removing its curve on the main window's chart. On
 * drawing, points are read from the result file the first time, a HighLowController is subscribed,
 * the title's X and Y extremes are merged into its axis data, and ShowGraph adds the controller's
 * one cached LineSeries. On undrawing, the series is removed and the Y extremes are withdrawn. The
 * two handlers differ only in the reader call that loads points. Each controller owns one series,
 * while the colour index is static and cycles across all controllers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls.DataVisualization.Charting;
using ResultReader.BO;
using GraphViewer.Zoom;
using GraphViewer.Factories;
using GraphViewer.DDE.Pasers;
using System.Windows.Input;


namespace GraphViewer.Controllers
{
    public class GraphController
    {
        private Window1 mWindow;
		private LineSeries mLineSeries;

		/// <summary>
		/// Sixteen-colour palette shared by all controllers; each new series takes the next brush.
		/// </summary>
		private static SolidColorBrush[] mBrushes =
		{Brushes.DarkBlue, Brushes.DarkCyan, Brushes.DarkGoldenrod, Brushes.DarkGreen, Brushes.DarkKhaki,
         Brushes.DarkMagenta, Brushes.DarkOliveGreen, Brushes.DarkOrange, Brushes.DarkOrchid, Brushes.DarkRed, 
         Brushes.DarkSalmon, Brushes.DarkSeaGreen, Brushes.DarkSlateBlue, Brushes.DarkSlateGray, Brushes.DarkTurquoise,
           Brushes.DarkViolet};
		
        /// <summary>
        /// Static, so consecutive series from different controllers get different colours; it wraps
        /// to 0 after the last brush.
        /// </summary>
        private static int mColourIndex = 0;

        public GraphController(Window1 window)
        {
             mWindow = window;
        }

        /// <summary>
        /// Handles IsDrawn changes for envelope titles. Any exception, including LINQ Max or Min
        /// throwing on an empty XYData, is caught: the cursor is reset, notifications are restored
        /// and the message is shown.
        /// </summary>
        internal void lTdtoEnvelope_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ResultReader.DTO.TitlesDTO lTitlesItem = sender as ResultReader.DTO.TitlesDTO;

            try
            {
                if (e.PropertyName.Equals("IsDrawn"))
                {
                    // Notifications stay off while the curve is loaded or removed, and come back
                    // on at the end; a failure resets the cursor and is shown.
                    lTitlesItem.NotifyChanged = false;

                    if (lTitlesItem.IsDrawn)
                    {
                        // The busy cursor covers the file read and the chart build; it is cleared
                        // only after ShowGraph, or in the catch.
                        Mouse.OverrideCursor = Cursors.Wait;

                        // Points are loaded once; a title drawn again reuses its cached XYData.
                        if (lTitlesItem.XYData == null)
                        {
                            String file = lTitlesItem.RoisDTO.Results.FilePath;
                            ResultReader.BO.ResultReader lReader = new ResultReader.BO.ResultReader(file);

                            lReader.GetPointsForEnvelopeTitle(lTitlesItem);

                            HighLowController controller = new HighLowController(mWindow);
                            lTitlesItem.PropertyChanged += controller.lTdto_PropertyChanged;

                        }

                        if (lTitlesItem.isHighLowNotSet)
                        {
                            HighLowController controller = new HighLowController(mWindow);
                            lTitlesItem.PropertyChanged += controller.lTdto_PropertyChanged;

                            lTitlesItem.isHighLowNotSet = false;
                        }

                        // Must run before ShowGraph, because the ZoomController created there
                        // records XData.Start and End as its initial range and so sees the widened
                        // values.
                        setMaxMin(lTitlesItem);

                        lTitlesItem.InitialiseHighLowData();

                        ShowGraph(lTitlesItem);
                        Mouse.OverrideCursor = null;

                    }
                    else
                    {
                        HideGraph(lTitlesItem);
                        removeMaxMin(lTitlesItem);
                    }

                    lTitlesItem.NotifyChanged = true;
                }
            }
            catch (Exception ex)
            {
                lTitlesItem.NotifyChanged = true;
                Mouse.OverrideCursor = null;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as the envelope handler, but points are loaded with GetPointsForTitle.
        /// </summary>
        internal void lTdto_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ResultReader.DTO.TitlesDTO lTitlesItem = sender as ResultReader.DTO.TitlesDTO;

            try
            {
                if (e.PropertyName.Equals("IsDrawn"))
                {
                    // Suppresses the title's change notifications during the update; the catch
                    // below turns them back on if a step throws.
                    lTitlesItem.NotifyChanged = false;

                    if(lTitlesItem.IsDrawn)
                    {
                        Mouse.OverrideCursor = Cursors.Wait;

                        if (lTitlesItem.XYData == null)
                        {
                            String file = lTitlesItem.RoisDTO.Results.FilePath;
                            ResultReader.BO.ResultReader lReader = new ResultReader.BO.ResultReader(file);

                            lReader.GetPointsForTitle(lTitlesItem);

                            HighLowController controller = new HighLowController(mWindow);
                            lTitlesItem.PropertyChanged += controller.lTdto_PropertyChanged;

                        }

						if (lTitlesItem.isHighLowNotSet)
						{
							HighLowController controller = new HighLowController(mWindow);
							lTitlesItem.PropertyChanged += controller.lTdto_PropertyChanged;

							lTitlesItem.isHighLowNotSet = false;
						}

						setMaxMin(lTitlesItem);

                        lTitlesItem.InitialiseHighLowData();

                        ShowGraph(lTitlesItem);
                        Mouse.OverrideCursor = null;

                    }
                    else
                    {
                        HideGraph(lTitlesItem);
                        removeMaxMin(lTitlesItem);

                    }
                    


                    lTitlesItem.NotifyChanged = true;
                }
            }
            catch (Exception ex)
            {
                lTitlesItem.NotifyChanged = true;
                Mouse.OverrideCursor = null;
                MessageBox.Show(ex.Message);
            }

        }

        private void removeMaxMin(ResultReader.DTO.TitlesDTO title)
        {
            removeYMaxMin(title);
        }

        /// <summary>
        /// Recomputes the curve's Y minimum and maximum and passes them to YData.RemoveMaxMin when
        /// the curve is undrawn.
        /// </summary>
        private void removeYMaxMin(ResultReader.DTO.TitlesDTO title)
        {
            IEnumerable<double> lYValues = title.XYData.Select(p => p.Y);
            double lMaximum = lYValues.Max();
            double lMinimum = lYValues.Min();
            title.YData.RemoveMaxMin(lMinimum, lMaximum);
        }

        private void setMaxMin(ResultReader.DTO.TitlesDTO title)
        {
            setYMaxMin(title);
            setXMaxMin(title);
        }

        /// <summary>
        /// Widens XData only outward, so the range covers every curve drawn. Example: Start 0, End
        /// 10 and points with X from 2 to 15 leave Start at 0 and set End to 15.
        /// </summary>
        private static void setXMaxMin(ResultReader.DTO.TitlesDTO title)
        {
            IEnumerable<double> lXValues = title.XYData.Select(p => p.X);
            double lMaximum = lXValues.Max();
            double lMinimum = lXValues.Min();

            if (title.XData.Start > lMinimum)
            {
                title.XData.Start = lMinimum;
            }

            if (title.XData.End < lMaximum)
            {
                title.XData.End = lMaximum;
            }
        }

        /// <summary>
        /// Records the curve's own high and low on the title and adds them to YData.
        /// </summary>
        private static void setYMaxMin(ResultReader.DTO.TitlesDTO title)
        {
            IEnumerable<double> lYValues = title.XYData.Select(p => p.Y);
            double lMaximum = lYValues.Max();
            double lMinimum = lYValues.Min();
            title.HighValue = lMaximum;
            title.LowValue = lMinimum;

            title.YData.AddMaxMin(lMaximum, lMinimum);

        }

 		/// <summary>
 		/// The first call builds the series; later calls re-add the same cached series, so a redraw
 		/// keeps its ZoomController, style and colour.
 		/// </summary>
 		internal void ShowGraph(ResultReader.DTO.TitlesDTO lTitlesItem)
		{
            if (mLineSeries == null)
			{
				mLineSeries = new LineSeries();

                mLineSeries.Style = Application.Current.Resources["bstyle"] as Style;

                // The zoom stack starts with the full point collection and travels with the series
                // in its Tag.
                ZoomController lZoom = new ZoomController(lTitlesItem);
                lZoom.Push(lTitlesItem.XYData);

                mLineSeries.Tag = lZoom;
                mLineSeries.Title = lTitlesItem.Title;
                mLineSeries.IndependentValuePath = "X";
                mLineSeries.DependentValuePath = "Y";

                Style lStyle = CreateDataPointStyle(lTitlesItem);
                mLineSeries.DependentRangeAxis = AxisCreationFactory.GetYAxis(lTitlesItem);
                mLineSeries.IndependentAxis = AxisCreationFactory.GetXAxis(lTitlesItem);

                mLineSeries.ItemsSource = lTitlesItem.XYData;
                mLineSeries.DataPointStyle = lStyle;
                mLineSeries.DataContext = lTitlesItem;
                mWindow.theChart.Series.Add(mLineSeries);
			}
            else
            {
                mWindow.theChart.Series.Add(mLineSeries);
            }
 		}

		/// <summary>
		/// Removes the cached series from the chart but keeps it for a later ShowGraph.
		/// </summary>
		internal void HideGraph(ResultReader.DTO.TitlesDTO lTitlesItem)
		{
           mWindow.theChart.Series.Remove(mLineSeries);
		}

		private Style CreateDataPointStyle(ResultReader.DTO.TitlesDTO lTitlesItem)
		{
			Style baseStyle = (Style) mWindow.LayoutRoot.Resources[("ToolTipDataPointStyle")];

			Style lStyle = new Style(typeof (LineDataPoint), baseStyle);

			// The same brush is set on the data points and stored on the title, then the index
			// advances; for example, 15 wraps to 0.
			lStyle.Setters.Add(new Setter{Property = LineDataPoint.BackgroundProperty, Value = mBrushes[mColourIndex]});
			lTitlesItem.Colour = mBrushes[mColourIndex];
            
            mColourIndex = (mColourIndex + 1)%mBrushes.Length;

			return lStyle;
		}
   }
}
