/*
 * Mutable complex value with real part R and imaginary part I; Add, Sub and Mul change it in
 * place, so they only affect an array element or field when called on it directly, not on a copy.
 */
using System;

namespace Common {
    public struct CComplex {
        public float R;
        public float I;

        public CComplex(float r, float i) {
            R = r;
            I = i;
        }

        public CComplex(CComplex c) {
            R = c.R;
            I = c.I;
        }

        public float GetMagnitude() {
            return (float)Math.Sqrt((double)(R * R + I * I));
        }

        /// <summary>
        /// Returns the squared magnitude and skips the square root.
        /// </summary>
        public float Square() {
            return R * R + I * I;
        }

        public void Add(CComplex c) {
            R += c.R;
            I += c.I;
        }

        public void Sub(CComplex c) {
            R -= c.R;
            I -= c.I;
        }

        public void Mul(float k) {
            R *= k;
            I *= k;
        }
    }
}
