/*
 * Adds and removes the high and low line series of a TitlesDTO on the window's chart when its
 * ShowHigh or ShowLow property changes. lTdto_PropertyChanged is the PropertyChanged handler, and
 * it shows a wait cursor while it dispatches. CreateSeries builds each series on first show, and
 * later toggles reuse it. The two cached fields therefore tie one controller to one TitlesDTO's
 * data.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;
using ResultReader.DTO;
using GraphViewer.Factories;

namespace GraphViewer.Controllers
{
  public class HighLowController
  {
    #region var
    private LineSeries mLowLineSeries;
    private LineSeries mHighLineSeries;
    private Window1    mWindow;
    #endregion

    #region ctor
    public HighLowController( Window1 window )
    {
      mWindow = window;
    }
    #endregion

    #region EventHandlers
    public void lTdto_PropertyChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
    {
      Mouse.OverrideCursor = Cursors.Wait;
      TitlesDTO  lTdto = sender as TitlesDTO;

      // Property names are matched case-sensitively. Any other change only flashes the wait
      // cursor.
      if (e.PropertyName.Equals("ShowHigh"))
        showHigh(lTdto);
      else if (e.PropertyName.Equals("ShowLow"))
        showLow(lTdto);
      Mouse.OverrideCursor = null;
    }
    #endregion

    #region HighLow Helper Routines
    private void showHigh(TitlesDTO lTitlesDto )
    {
      if (lTitlesDto.ShowHigh)
      {
        // The series is built once and cached. Its title and ItemsSource reflect the DTO as it was
        // at first show, and hiding then showing again re-adds the same instance.
        if (mHighLineSeries == null)
        {
          mHighLineSeries = CreateSeries(lTitlesDto);
          mHighLineSeries.Title = lTitlesDto.Title + " (high)";
          mHighLineSeries.ItemsSource = lTitlesDto.XYHighData;
        }
        mWindow.theChart.Series.Add(mHighLineSeries);
      }
      else
        mWindow.theChart.Series.Remove(mHighLineSeries);
    }

    private void showLow(TitlesDTO lTitlesDto)
    {
      if (lTitlesDto.ShowLow)
      {
        if (mLowLineSeries == null)
        {
          mLowLineSeries = CreateSeries(lTitlesDto);
          mLowLineSeries.Title = lTitlesDto.Title + " (low)";
          mLowLineSeries.ItemsSource = lTitlesDto.XYLowData;
        }
        mWindow.theChart.Series.Add(mLowLineSeries);
      }
      else
        mWindow.theChart.Series.Remove(mLowLineSeries);
    }


    private LineSeries CreateSeries(TitlesDTO lTitlesDto)
    {
      LineSeries lLineSeries = new LineSeries();
      lLineSeries.Style = Application.Current.Resources["HighLowStyle"] as Style;
      lLineSeries.DataContext = lTitlesDto;
      lLineSeries.IndependentValuePath = "X";
      lLineSeries.DependentValuePath = "Y";
      // The derived point style inherits the window's tool-tip data-point style and overrides only
      // the background with the DTO's colour. Each series' points therefore match its colour.
      Style lParentDataPointStyle = (Style)mWindow.LayoutRoot.Resources["ToolTipDataPointStyle"];
      Style lBackgroundStyle = new Style(typeof(LineDataPoint), lParentDataPointStyle);
      lBackgroundStyle.Setters.Add(new Setter() { Property = LineDataPoint.BackgroundProperty, Value = lTitlesDto.Colour });
      // Each series gets its own Y axis from the factory, built from the DTO.
      lLineSeries.DependentRangeAxis = AxisCreationFactory.GetYAxis(lTitlesDto);
      lLineSeries.DataPointStyle = lBackgroundStyle;
      lLineSeries.DataContext = lTitlesDto;

      return lLineSeries;
    }
    #endregion HighLow Helper Routines

  }
}
