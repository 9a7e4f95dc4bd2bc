/*
 * Provides a small complex-number struct whose methods change the value in place and also return a
 * copy of the result, plus a phasor record that pairs such a value with display attributes.
 * CPhasorVector.SetRawData scales raw integer pairs into its Vector field.
 */
using System;

namespace DeviceDataSet
{
    public struct CComplex
    {
        public float R;
        public float I;

        /// <summary>
        /// Degrees in the range -180 to 180, e.g. R=0, I=1 gives 90; (0,0) gives 0.
        /// </summary>
        public float Angle { get { return (float)(Math.Atan2((double)I, (double)R) * 180.0 / Math.PI); } }

        public void Set(float r, float i) { R = r; I = i; }
        public CComplex Set(CComplex v) { R = v.R; I = v.I; return this; }

        public float Magnitude { get { return (float)(Math.Sqrt((double)(R * R + I * I))); } }

        public void Copy(CComplex v) { R = v.R; I = v.I; }

        // this = this * v
        public CComplex Mul(float v) { R *= v; I *= v; return this; }
        // this = v * k
        public CComplex Mul(CComplex v, float k) { R = v.R * k;  I = v.I * k; return this; }

        // this = this + v
        public CComplex Add(CComplex v) { R += v.R; I += v.I; return this; }
        // this = v1 + v2
        public CComplex Add(CComplex v1, CComplex v2) { R = v1.R + v2.R; I = v1.I + v2.I; return this; }

        // this = this * conj(v)
        public CComplex Conjugate(CComplex v)
        {
            // temp holds the new real part because R is still needed for the new imaginary part;
            // e.g. (1,2) times conj(3,4) gives (11,2).
            float temp = R * v.R + I * v.I;
            I = I * v.R - R * v.I;
            R = temp;
            return this;
        }

        // this = v * conj(conj)
        public CComplex MulConjugate(CComplex v, CComplex conj) { R = v.R * conj.R + v.I * conj.I;  I = v.I * conj.R - v.R * conj.I; return this; }
    }

    public class CPhasorVector
    {
        /// <summary>
        /// Being a field, Vector can be changed in place by the mutating CComplex methods; a copy
        /// obtained through a property would not be.
        /// </summary>
        public CComplex Vector;
        public string Name;
        public float Scale;
        public string FormatString;
        public string Unit;
        public System.Drawing.Color Color;
        public bool Enable;
        public int GroupIndex;
        public float Threshold;

        public CPhasorVector() { Scale = 1.0f; Enable = true; GroupIndex = 0; }

        /// <summary>
        /// The short cast keeps only the low 16 bits as a signed value, e.g. 65535 becomes -1
        /// before scaling.
        /// </summary>
        public void SetRawData(int r, int i) { Vector.R = (short)r * Scale; Vector.I = (short)i * Scale; }
    }
}
