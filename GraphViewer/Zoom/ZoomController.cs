/*
 * Keeps a stack of point collections for one title's series, with the full data at the bottom and
 * each zoom level above it. Zoom pushes the points lying strictly between two indices of the
 * current view. Pop drops a level and returns the one below it, and both ask the title to fix its
 * high/low lines over the new X span. When Pop reaches the bottom, the title's X range is reset to
 * the values captured at construction.
 */
using System.Collections.Generic;
using System.Linq;
using ResultReader.DTO;
using System.Collections.ObjectModel;

namespace GraphViewer.Zoom
{
    internal class ZoomController
    {

        private TitlesDTO mTitlesItem;

        public ZoomController(TitlesDTO lTitlesItem)
        {
            mTitlesItem = lTitlesItem;
            InitialEnd = lTitlesItem.XData.End;
            InitialStart = lTitlesItem.XData.Start;
        } 

        public double InitialStart
        {get; set;}

        public double InitialEnd
        {get; set;}

        /// <summary>
        /// Push must be called with the full data before Zoom, since Zoom and SetXMaxMin Peek the
        /// top.
        /// </summary>
        private Stack<ObservableCollection<XYDto>> mZoomStack = new Stack<ObservableCollection<XYDto>>();

        internal bool IsZoomed()
        {
            bool lIsZoomed = false;

            // One entry is the unzoomed data, so only a deeper stack counts as zoomed.
            if (mZoomStack.Count > 1)
            {
                 lIsZoomed = true;
            }

            return lIsZoomed;
            
        }

        internal ObservableCollection<XYDto> Pop()
        {
            ObservableCollection<XYDto> lXydto = null;

            // Needs at least two entries, as IsZoomed checks; with only one, Peek on the emptied
            // stack throws InvalidOperationException.
            mZoomStack.Pop();
            lXydto = mZoomStack.Peek();


            if (mZoomStack.Count == 1)
            {
                mTitlesItem.XData.End = InitialEnd;
                mTitlesItem.XData.Start = InitialStart;
            }
            else
            {
                setXMaxMin(lXydto);    
            }

            fixHighLowLines(lXydto);

            return lXydto;
        }

        internal void Push(ObservableCollection<XYDto> collection)
        {
            mZoomStack.Push(collection);
        }

        private void fixHighLowLines(ObservableCollection<XYDto> list)
        {
            if (list.Count > 0)
            {
                double lXStartValue = list.First().X;
                double lXEndValue = list.Last().X;

                mTitlesItem.fixHighLowForZoom(lXStartValue, lXEndValue);
            }
        }

        internal System.Collections.IEnumerable Zoom(int startIndex, int endIndex)
        {
            ObservableCollection<XYDto> lShown = mZoomStack.Peek();

            var lStartPoint = lShown[startIndex];
            var lEndPoint = lShown[endIndex];

            // Both chosen points are excluded: X values 0, 1, 2, 3, 4 with indices 1 and 4 keep 2
            // and 3.
            ObservableCollection<XYDto> lXYData = new ObservableCollection<XYDto>(
                lShown.Where(xy => xy.X > lStartPoint.X && xy.X < lEndPoint.X));

            mZoomStack.Push(lXYData);

            fixHighLowLines(lXYData);
            
            return lXYData;
                
            
        }

        public void SetXMaxMin()
        {
            setXMaxMin(mZoomStack.Peek());
        }

        private void setXMaxMin(ObservableCollection<XYDto> list)
        {
            if (list.Count > 0)
            {
                IEnumerable<double> lXValues = list.Select(p => p.X);
                double lMaximum = lXValues.Max();
                double lMinimum = lXValues.Min();

                mTitlesItem.XData.End = lMaximum;
                mTitlesItem.XData.Start = lMinimum;
            }
        }   
    }
}
