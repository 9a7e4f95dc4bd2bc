/*
 * Interpolates on log-log graphs. The curve between two PointD values is the straight line joining
 * them in log10 space, solved for Y at a given X or for X at a given Y. Every coordinate and the
 * input value must be positive: Math.Log10 returns negative infinity for zero and NaN for
 * negatives.
 */
using System;

namespace Utility
{
    public class PointD
    {
        public double X { get; set; }
        public double Y { get; set; }

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// Provides functions that help calculations on the graphs.
    /// </summary>
    public class CGraphCulcs
    {
        /// <summary>
        /// Computes 10^(log y2 + slope·(log x − log x2)), where point 2 is pointD2. With pointD1 =
        /// (1, 1), pointD2 = (100, 10000) and valueX = 10, the slope is 2 and the result is 100.
        /// Equal X values return pointD1.Y, which also avoids dividing by zero.
        /// </summary>
        public static double InterpolateLogYVal(PointD pointD1, PointD pointD2, double valueX)
        {

            if (pointD1.X == pointD2.X)
            {
                return pointD1.Y;
            }

            double Y2EXP = Math.Log10(pointD1.Y);
            double X2EXP = Math.Log10(pointD1.X);

            double Y1EXP = Math.Log10(pointD2.Y);
            double X1EXP = Math.Log10(pointD2.X);
            double XEXP = Math.Log10(valueX);
            double NEXP = (Y1EXP - Y2EXP) / (X2EXP - X1EXP);

            double YEXP = Y1EXP - NEXP * (XEXP - X1EXP);
            double Y = Math.Pow(10, YEXP);


            return Y;
        }

        /// <summary>
        /// Inverse of InterpolateLogYVal. With the same two points and valueY = 100, the log slope
        /// gives an X of 10. Equal Y values return pointD1.X.
        /// </summary>
        public static double InterpolateLogXVal(PointD pointD1, PointD pointD2, double valueY)
        {
            if (pointD2.Y == pointD1.Y)
            {
                return pointD1.X;
            }

            double Y2EXP = Math.Log10(pointD1.Y);
            double X2EXP = Math.Log10(pointD1.X);

            double Y1EXP = Math.Log10(pointD2.Y);
            double X1EXP = Math.Log10(pointD2.X);
            double YEXP = Math.Log10(valueY);
            double NEXP = (X2EXP - X1EXP) / (Y1EXP - Y2EXP);

            double XEXP = X2EXP - NEXP * (YEXP - Y2EXP);
            double X = Math.Pow(10, XEXP);


            return X;
        }
    }
}
