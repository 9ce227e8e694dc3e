/*
 * Finds outlines in a grid of flow densities and draws them as black pixels in a bitmap the same
 * size as the grid. The grid is read as rows indexed by y, each row a list of pixels indexed by x,
 * and its size is fixed at construction. Each Apply method first builds a per-pixel measure: a
 * central-difference or Sobel gradient magnitude, a Laplacian response, or the gradient of the
 * Sobel magnitude. It then thresholds that measure relative to its own maximum or mean. Every
 * helper returns zero on the outermost rows and columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows;

namespace SprayDiagram
{
    class SobelFilter
    {
        /// <summary>
        /// Rows are indexed by y and columns by x; every row is treated as being as long as the
        /// first, since xLength comes from data[0].
        /// </summary>
        List<List<CoordinatePixel>> data;

        /// <summary>
        /// Holds the per-pixel gradient magnitude from the last ApplyGradFilter, ApplyFilter or
        /// ApplyFilter2 call. ConvolveGradX and ConvolveGradY read it, so it must be filled before
        /// they run.
        /// </summary>
        double[,] absGradient;
        /// <summary>
        /// A fraction applied either to a maximum or to the span between mean and maximum,
        /// depending on the method.
        /// </summary>
        double threshold;

        /// <summary>
        /// Starts as a blank bitmap of grid size; ApplyGradFilter with a target replaces it with
        /// that target.
        /// </summary>
        Bitmap result;
        public Bitmap Result { get { return result; } }

        int xLength, yLength;

        #region Fast Gradient and Convolution Functions
        /// <summary>
        /// Kernels are indexed [row offset + 1, column offset + 1], that is [dy, dx]. Gx weights
        /// the right-hand column positively, so it measures change along x.
        /// </summary>
        int[,] Gx = new int[3, 3]
        { { -1, 0, 1 },
          { -2, 0, 2 },
          { -1, 0, 1 }};

        /// <summary>
        /// Gy weights the row above positively, so its sign runs opposite to increasing y.
        /// ConvolveSobel and ConvolveGradY feed vector lengths, so that sign drops out.
        /// </summary>
        int[,] Gy = new int[3, 3]
        { { 1, 2, 1 },
          { 0, 0, 0 },
          { -1,-2,-1 }};

        /// <summary>
        /// The weights sum to zero, and each row and column sums to zero too, so constant or
        /// linearly varying densities give 0. This lets sign changes of the response mark curvature
        /// changes.
        /// </summary>
        int[,] L = new int[3, 3]
        { { -1, 2, -1 },
          {  2,-4,  2 },
          { -1, 2, -1 }};

        /// <summary>
        /// Takes central differences of FlowDensity with unit spacing and no halving. For example,
        /// neighbours of 5 on the left and 9 on the right give an x component of 4, not 2.
        /// </summary>
        Vector Grad(int x, int y, List<List<CoordinatePixel>> data)
        {
            // Border pixels lack a neighbour on one side, so they return a zero vector instead of
            // indexing out of range.
            if (x==0 || x==xLength-1)
            {
                return new Vector(0, 0);
            }
            if (y==0 || y==yLength-1)
            {
                return new Vector(0, 0);
            }

            return new Vector(
                   data[y][x + 1].FlowDensity - data[y][x - 1].FlowDensity,
                   data[y + 1][x].FlowDensity - data[y - 1][x].FlowDensity); //pixel size taken as unity
        }
        /// <summary>
        /// Applies the same unhalved central difference to a plain [y, x] array; ApplyFilter uses
        /// it on absGradient.
        /// </summary>
        Vector Grad(int x, int y, double[,] data)
        {
            if (x==0 || x==xLength-1)
            {
                return new Vector(0, 0);
            }
            if (y == 0 || y == yLength - 1)
            {
                return new Vector(0, 0);
            }
            
            return new Vector(
                   data[y,x+1] - data[y,x-1],
                   data[y+1,x] - data[y - 1,x] ); //pixel size taken as unity
        }
        Vector ConvolveSobel(int x, int y, List<List<CoordinatePixel>> data)
        {
            if (x == 0 || x == xLength - 1)
            {
                return new Vector(0, 0);
            }
            if (y == 0 || y == yLength - 1)
            {
                return new Vector(0, 0);
            }
            
            // The offset i runs over rows (y) and j over columns (x), matching the kernels' [dy,
            // dx] layout.
            Vector result = new Vector();
            for (int j=-1; j<2; j++)
            {
                for (int i = -1; i < 2; i++)
                {
                    result.X += Gx[i + 1, j + 1] * data[y + i][x + j].FlowDensity;
                    result.Y += Gy[i + 1, j + 1] * data[y + i][x + j].FlowDensity;
                }
            }

            return result;
        }
        /// <summary>
        /// Returns the signed Gx response on the FlowDensity field at one pixel, equal to the X
        /// part of ConvolveSobel.
        /// </summary>
        double ConvolveX(int x, int y)
        {
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }
            
            double result = 0;
            for (int j = -1; j < 2; j++)
            {
                for (int i = -1; i < 2; i++)
                {
                    result += Gx[i + 1, j + 1] * data[y + i][x + j].FlowDensity;
                }
            }

            return result;
        }
        double ConvolveY(int x, int y)
        {
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }
            
            double result = 0;
            for (int j = -1; j < 2; j++)
            {
                for (int i = -1; i < 2; i++)
                {
                    result += Gy[i + 1, j + 1] * data[y + i][x + j].FlowDensity;
                }
            }

            return result;
        }
        /// <summary>
        /// Applies Gx to absGradient rather than to FlowDensity, giving the x change of the
        /// gradient magnitude.
        /// </summary>
        double ConvolveGradX(int x, int y) //dG/dx
        {
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }
            
            double result = 0;
            for (int j = -1; j < 2; j++)
            {
                for (int i = -1; i < 2; i++)
                {
                    result += Gx[i + 1, j + 1] * absGradient[y + i,x + j];
                }
            }

            return result;
        }
        double ConvolveLaplacian(int x, int y)
        {
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }
            
            double result = 0;
            for (int j = -1; j < 2; j++)
            {
                for (int i = -1; i < 2; i++)
                {
                    result += L[i + 1, j + 1] * data[y + i][x + j].FlowDensity;
                }
            }

            return result;
        }
        double ConvolveGradY(int x, int y) //dG/dy
        {
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }
            
            double result = 0;
            for (int j = -1; j < 2; j++)
            {
                for (int i = -1; i < 2; i++)
                {
                    result += Gy[i + 1, j + 1] * absGradient[y + i, x + j];
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Keeps a reference to the grid and sizes Result from it; at least one row with at least
        /// one pixel is needed for data[0] and the Bitmap.
        /// </summary>
        public SobelFilter(List<List<CoordinatePixel>> data, double threshold)
        {
            // maxGradient starts at zero only here. ApplyFilter and ApplyFilter2 only ever raise
            // it, so a reused instance keeps the largest value either method has seen.
            maxGradient = 0;

            this.data = data;
            this.threshold = threshold;

            xLength = data[0].Count;
            yLength = data.Count;
            result = new System.Drawing.Bitmap(xLength, yLength);
        }

        public void ApplyLaplacianFilter(Bitmap targetBitmap)
        {
            // Laplacian values are stored as [y, x], and maxValue tracks the largest absolute
            // value for the threshold further down.
            double[,] valueAt = new double[yLength, xLength];
            double maxValue = 0;
            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    valueAt[j, i] = ConvolveLaplacian(i, j);
                    if (Math.Abs(valueAt[j, i]) > maxValue) { maxValue = Math.Abs(valueAt[j, i]); }
                }
            }

            // Without a target, Result is repainted in full: black where the Laplacian changes
            // sign against a diagonal neighbour, white elsewhere.
            if (targetBitmap == null)
            {
                for (int i = 0; i < xLength; i++)
                {
                    for (int j = 0; j < yLength; j++)
                    {
                        bool edgeFound = false;
                        // Stepping u and v by 2 over −1 and +1 visits only the four diagonal
                        // neighbours, and the loops stop at the first sign change found.
                        for (int u = -1; u <= 1 && !edgeFound; u += 2)
                        {
                            for (int v = -1; v <= 1 && !edgeFound; v += 2)
                            {
                                if (i != 0 && i != xLength - 1 && j != 0 && j != yLength - 1)
                                {
                                    // A negative product means the signs are opposite. A zero on
                                    // either side, including a border neighbour's zero, never
                                    // counts.
                                    if (valueAt[j, i] * valueAt[j + v, i + u] < 0)
                                    {
                                        result.SetPixel(i, j, System.Drawing.Color.Black);
                                        edgeFound = true;
                                    }
                                }
                            }
                        }
                        if (!edgeFound)
                        {
                            result.SetPixel(i, j, System.Drawing.Color.White);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < xLength; i++)
                {
                    for (int j = 0; j < yLength; j++)
                    {
                        // With a target, only pixels with 0 < value < threshold × maxValue are
                        // blackened on it. For example, maxValue 50 and threshold 0.1 mark values
                        // in (0, 5). Other pixels and Result are left untouched.
                        if (valueAt[j, i] < threshold * maxValue && valueAt[j, i] > 0)
                        {
                            targetBitmap.SetPixel(i, j, System.Drawing.Color.Black);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the outline into Result with the simple grad function.
        /// </summary>
        public void ApplyGradFilter()
        {
            ApplyGradFilter(0, null);
        }

        /// <summary>
        /// Option 0 uses central differences and option 1 the Sobel masks. Any other value leaves
        /// absGradient, the maximum and the mean at zero, so the cut-off is 0 and no pixel exceeds
        /// it.
        /// </summary>
        public void ApplyGradFilter(int option, Bitmap targetBitmap)
        {
            absGradient = new double[yLength, xLength];

            double maxValue = 0;
            double mean = 0;

            switch (option)
            {
                case 0: //using simple grad function
                    {
                        for (int i = 0; i < xLength; i++)
                        {
                            double total = 0;
                            for (int j = 0; j < yLength; j++)
                            {
                                absGradient[j, i] = Grad(i, j, data).Length;
                                if (absGradient[j, i] > maxValue) { maxValue = absGradient[j, i]; }
                                total += absGradient[j, i];
                            }
                            // Keeps a running mean of column means: after columns with means 2 and
                            // 4 it is (1×2 + 4)/2 = 3. Because every column has yLength pixels,
                            // this equals the mean over all pixels.
                            mean = (i * mean + total / yLength) / (i + 1);
                        }
                        break;
                    }
                case 1: //using convolution with sobel masks
                    {
                        for (int i = 0; i < xLength; i++)
                        {
                            double total = 0;
                            for (int j = 0; j < yLength; j++)
                            {
                                absGradient[j, i] = ConvolveSobel(i, j, data).Length;
                                if (absGradient[j, i] > maxValue) { maxValue = absGradient[j, i]; }
                                total += absGradient[j, i];
                            }
                            mean = (i * mean + total / yLength) / (i + 1);
                        }
                        break;
                    }
            }

            // The cut-off moves from the mean towards the maximum by threshold: mean 3, maximum 11
            // and threshold 0.5 give 7. Threshold 1 gives the maximum itself, which the strict
            // comparison below never exceeds.
            double thresholdValue = mean + (maxValue - mean) * threshold;

            if (targetBitmap == null)
            {
                for (int i = 0; i < xLength; i++)
                {
                    for (int j = 0; j < yLength; j++)
                    {
                        if (absGradient[j, i] > thresholdValue)
                        {
                            result.SetPixel(i, j, System.Drawing.Color.Black);
                        }
                        else
                        {
                            result.SetPixel(i, j, System.Drawing.Color.White);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < xLength; i++)
                {
                    for (int j = 0; j < yLength; j++)
                    {
                        if (absGradient[j, i] > thresholdValue)
                        {
                            targetBitmap.SetPixel(i, j, System.Drawing.Color.Black);
                        }
                    }
                }



                // Result now refers to the caller's bitmap itself, so later drawing into either
                // one shows in both.
                result = targetBitmap;
            }
        }

        double maxGradient;
        /// <summary>
        /// Blackens pixels where the Sobel magnitude changes only a little, 0 &lt; |∇magnitude|
        /// &lt; threshold × maxGradient. Pixels with exactly zero change, including the whole
        /// border, stay white.
        /// </summary>
        public void ApplyFilter()
        {
            absGradient = new double[yLength,xLength];
            double[,] gradAt = new double[yLength, xLength];
            
            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    absGradient[j, i] = ConvolveSobel(i, j, data).Length;
                }
            }

            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    // Differentiates the Sobel magnitude with central differences. This needs
                    // neighbouring magnitudes, so absGradient has to be completed in the separate
                    // loop above first.
                    gradAt[j, i] = Grad(i, j, absGradient).Length;
                    if (gradAt[j,i]>maxGradient) { maxGradient = gradAt[j, i]; }
                }
            }

            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    // For example, maxGradient 20 and threshold 0.25 blacken the pixels whose
                    // value lies strictly between 0 and 5.
                    if (gradAt[j, i] > 0 && gradAt[j, i] < maxGradient * threshold)
                    {
                        result.SetPixel(i, j, System.Drawing.Color.Black);
                    } else
                    {
                        result.SetPixel(i, j, System.Drawing.Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Works like ApplyFilter, except that the gradient of the Sobel magnitude is itself taken
        /// with the Sobel masks, through ConvolveGradX and ConvolveGradY.
        /// </summary>
        public void ApplyFilter2()
        {
            absGradient = new double[yLength, xLength];
            double[,] gradAt = new double[yLength, xLength];

            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    absGradient[j, i] = ConvolveSobel(i, j, data).Length;
                }
            }

            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    // ConvolveGradX and ConvolveGradY read neighbouring absGradient entries, so
                    // the first loop has to finish before this one starts.
                    gradAt[j, i] = new Vector(ConvolveGradX(i, j), ConvolveGradY(i, j)).Length;
                    if (gradAt[j, i] > maxGradient) { maxGradient = gradAt[j, i]; }
                }
            }

            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    if (gradAt[j, i] > 0 && gradAt[j, i] < maxGradient * threshold)
                    {
                        result.SetPixel(i, j, System.Drawing.Color.Black);
                    }
                    else
                    {
                        result.SetPixel(i, j, System.Drawing.Color.White);
                    }
                }
            }
        }
    }
}
