/*
 * Signal helpers for sampled data: a sliding-window RMS trace, a single RMS over a whole buffer,
 * and a direct discrete Fourier transform that returns the lower half of the spectrum.
 */
using System;
using System.Numerics;

namespace Utility
{
    public class CPowerMath
    {
        /// <summary>
        /// Writes a running RMS into pRMSArray over a window of samplingRate / frequency samples
        /// (e.g. 3200 / 50 = 64); frequency must be nonzero, and both arrays need at least
        /// max(window, bufferLength) elements.
        /// </summary>
        public static void CalculateRMS_Old(float[] pRMSArray, float[] pDataArray, int bufferLength, int samplingRate, int frequency)
        {

            float[] a = new float[bufferLength];
            int screenQuality = samplingRate / frequency;

            float[] RMSArray = pRMSArray;
            float[] DataArray = pDataArray;

            float total = 0;
            float max = 0;
            // During the first window the partial sum is still divided by the full window size, so
            // the trace ramps up from the start.
            for (int i = 0; i < screenQuality; i++)
            {
                total += DataArray[i] * DataArray[i];
                RMSArray[i] = (float)(Math.Sqrt(total / screenQuality));
                if (RMSArray[i] > max)
                    max = RMSArray[i];
            }

            for (int i = screenQuality; i < bufferLength; i++)
            {
                // Adds the newest square and drops the one leaving the window, keeping the work
                // linear in bufferLength; the clamp stops float rounding from pushing the sum
                // below zero before Math.Sqrt.
                total = total + DataArray[i] * DataArray[i] - DataArray[i - screenQuality] * DataArray[i - screenQuality];
                total = total <= 0 ? 0 : total;
                RMSArray[i] = (float)(Math.Sqrt(total / screenQuality));
                if (RMSArray[i] > max)
                    max = RMSArray[i];
            }
        }


        /// <summary>
        /// Returns the RMS of the first bufferLength samples, e.g. {3, -3, 3, -3} gives sqrt(36 /
        /// 4) = 3; a bufferLength of 0 yields NaN.
        /// </summary>
        public static double CalculateRMS(double[] pDataArray, int bufferLength, int samplingRate, int frequency)
        {
            double total = 0;

            // calculate rms
            for (int i = 0; i < bufferLength; i++)
            {
                total += pDataArray[i] * pDataArray[i];

            }
            return Math.Sqrt(total / bufferLength);
        }

        /// <summary>
        /// Computes the unnormalized DFT X[k] = Σ x[n]·e^(−2πikn/N) in O(N²) and returns bins 0 to
        /// N/2 − 1; for real input the upper bins mirror these as complex conjugates. An impulse
        /// {1, 0, 0, 0} gives two bins, both equal to 1.
        /// </summary>
        public static System.Numerics.Complex[] Transform(Double[] dInput, int length)
        {
            int N = length;

            System.Numerics.Complex[] Xin = new System.Numerics.Complex[N]; // the original signal

            System.Numerics.Complex[] Xout = new System.Numerics.Complex[N]; // the transformed signal

            System.Numerics.Complex[] compleX = new System.Numerics.Complex[N / 2];


             
            for (int i = 0; i < N; i++)
            {
                Xin[i] = new System.Numerics.Complex(dInput[i], 0);
            }

            double arg = -2 * Math.PI / N;
            for (int k = 0; k < N; k++)
            {
                Xout[k] = 0;
                for (int n = 0; n < N; n++)
                {
                    Xout[k] += Xin[n] * Complex.FromPolarCoordinates(1, arg * k * n);
                }
            }

            for(int i = 0; i < N / 2; i++)
            {
                compleX[i] = Xout[i];
            } 
            return compleX;
        }


        public static void CalculateDFT(double[] pDataArray, int bufferLength, Complex[] cmplxArray)
        {
        }

    }



}
