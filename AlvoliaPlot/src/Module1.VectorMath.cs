/*
 * Turns raw sample buffers into per-sample complex vectors with a sliding DFT, then derives
 * positive-sequence, power, impedance, angle, power-factor and real-part series from them, and
 * also holds handlers for the diagram, graph and selection windows. The record sets are raw memory
 * read at fixed byte offsets. A vector set keeps its buffer pointer at +4 and its max and min
 * vectors at +8 and +16; a data record set keeps its values at +8, its max and min at +12 and +16,
 * and its axis limits at +28 and +32. Every compute routine sizes its output to the int at
 * data-set offset 240. It returns at once if the output's leading flag byte is non-zero, so each
 * series is built only once. Derived routines read vector sets that ComputeHarmonicVectors or
 * ComputeSlidingDft must already have filled.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Builds one complex vector per sample from a window of "samples" points: the DFT of the first
    /// window, then an O(1) update per later sample. Data must hold at least length samples.
    /// </summary>
    internal static unsafe void ComputeHarmonicVectors(CDataSet* pDataSet, CVectorRecordSet* pVectorSet, CDataRecordSet* pData, int Harmonic)
    {
        // The output's first byte must be zero, otherwise the whole computation is skipped.
        if (*(byte*)pVectorSet == 0) {
            int length = *(int*)((nint)pDataSet + 240);
            SetVectorLength(pVectorSet, length);
            // The window is one period: the int at offset 68 divided by the one at 64, so 3200 /
            // 50 gives 64 samples.
            int samples = *(int*)((nint)pDataSet + 68) / *(int*)((nint)pDataSet + 64);
            // Each table holds samples floats, so samples × 4 bytes; a count above 1073741823 (or
            // a negative one, which becomes huge when cast to uint) would overflow the shift, so
            // the request is pinned to uint.MaxValue instead.
            float* cosTable = (float*)djx((uint)samples <= 1073741823u ? (uint)(samples << 2) : uint.MaxValue);
            float* sinTable = (float*)djx((uint)samples <= 1073741823u ? (uint)(samples << 2) : uint.MaxValue);
            float* vectors = (float*)*(int*)((nint)pVectorSet + 4);
            float* data = (float*)*(int*)((nint)pData + 8);
            float real = 0f;
            float imag = 0f;
            int slot = 0;
            // The basis is scaled by 1 / (half × √2), so a sine of amplitude A over one window
            // yields a vector of length A/√2, its RMS value; with 64 samples the divisor is 32 ×
            // 1.414.
            float half = samples >> 1;
            // step grows by 2·Harmonic, so the angle step × π / samples equals 2π·Harmonic·i /
            // samples and the basis turns Harmonic times across the window.
            for (int i = 0, step = 0; i < samples; i++, step += Harmonic * 2) {
                double angle = (float)step * 3.1415927410125732 / (float)samples;
                cosTable[i] = (float)((double)(float)Math.Cos(angle) / (double)half / 1.4142136573791504);
                float sine = (float)((double)(float)Math.Sin(angle) / (double)half / 1.4142136573791504);
                sinTable[i] = sine;
                float sample = data[i];
                // Partial sums are written as they go, but the loops below overwrite these first
                // samples entries with the full-window result.
                real = (float)((double)sample * (double)cosTable[i] + real);
                imag = (float)((double)sample * (double)sine + imag);
                vectors[i * 2] = real;
                vectors[i * 2 + 1] = imag;
            }
            // Stays false unless a rotation is applied; the plain path below then runs instead.
            bool rotated = false;
            // Phase correction applies only to the fundamental and only when the flag byte at
            // data-set offset 224 is set.
            if (*(byte*)((nint)pDataSet + 224) != 0 && Harmonic == 1) {
                // The float at vector-set offset 28 is taken as a share of 1e6 / (int at offset
                // 64) and turned into radians: 100 against 1e6 / 50 = 20000 gives 100 × 2π / 20000
                // ≈ 0.0314 rad.
                double shift = *(float*)((nint)pVectorSet + 28) * 6.2831854820251465 / (1e+06 / *(int*)((nint)pDataSet + 64));
                // Shifts of one degree (π/180 rad) or less are ignored, and the vectors are left
                // unrotated.
                if (Math.Abs(shift) > 0.00017453293005625407) {
                    rotated = true;
                    float cosShift = (float)Math.Cos(shift);
                    float sinShift = (float)Math.Sin(shift);
                    // The full-window sum is rotated by the shift angle: (re·cos − im·sin, im·cos
                    // + re·sin).
                    float rotatedReal = (float)((double)cosShift * (double)real - (double)sinShift * (double)imag);
                    float rotatedImag = (float)((double)cosShift * (double)imag + (double)sinShift * (double)real);
                    // All of the first window's entries get the same rotated first-window vector.
                    for (int i = 0; i < samples; i++) {
                        vectors[i * 2] = rotatedReal;
                        vectors[i * 2 + 1] = rotatedImag;
                    }
                    // Sliding update: the sum itself stays unrotated, and each stored vector is a
                    // rotated copy, so the rotation never builds up from one step to the next.
                    for (int i = samples; i < length; i++) {
                        // The newest sample replaces the one that left the window. Because the
                        // basis repeats every samples points, slot = i mod samples gives the right
                        // coefficient for both samples.
                        float delta = (float)((double)data[i] - (double)data[i - samples]);
                        real = (float)((double)cosTable[slot] * (double)delta + real);
                        imag = (float)((double)sinTable[slot] * (double)delta + imag);
                        vectors[i * 2] = (float)((double)cosShift * (double)real - (double)sinShift * (double)imag);
                        vectors[i * 2 + 1] = (float)((double)cosShift * (double)imag + (double)sinShift * (double)real);
                        // slot wraps from samples − 1 back to 0, which keeps it equal to i mod
                        // samples because it starts at 0 when i equals samples.
                        slot = (slot + 1 < samples) ? slot + 1 : 0;
                    }
                }
            }
            // Same sliding update as above, without rotation.
            if (!rotated) {
                for (int i = 0; i < samples; i++) {
                    vectors[i * 2] = real;
                    vectors[i * 2 + 1] = imag;
                }
                for (int i = samples; i < length; i++) {
                    float delta = (float)((double)data[i] - (double)data[i - samples]);
                    real = (float)((double)cosTable[slot] * (double)delta + real);
                    imag = (float)((double)sinTable[slot] * (double)delta + imag);
                    vectors[i * 2] = real;
                    vectors[i * 2 + 1] = imag;
                    slot = (slot + 1 < samples) ? slot + 1 : 0;
                }
            }
            // Both tables are freed through djt before returning; they are used only within this
            // call.
            djt((void*)cosTable);
            djt((void*)sinTable);
        }
    }

    /// <summary>
    /// Builds the positive-sequence vector from three phase vector sets, sample by sample, using
    /// vectors already filled for A, B and C.
    /// </summary>
    internal static unsafe void ComputePositiveSequence(CDataSet* pDataSet, CVectorRecordSet* pPS, CVectorRecordSet* pA, CVectorRecordSet* pB, CVectorRecordSet* pC)
    {
        if (*(byte*)pPS == 0) {
            int length = *(int*)((nint)pDataSet + 240);
            SetVectorLength(pPS, length);
            // 2.0943951 rad is 120°; these are the real and imaginary parts of the rotation
            // operator.
            float cos120 = (float)Math.Cos(2.094395160675049);
            float sin120 = (float)Math.Sin(2.094395160675049);
            float* a = (float*)*(int*)((nint)pA + 4);
            byte order = *(byte*)((nint)pDataSet + 78);
            // The byte at data-set offset 78 chooses which of B and C is rotated by −120° (first)
            // and which by +120° (second); zero makes C the first and B the second.
            float* first = (order != 0) ? (float*)*(int*)((nint)pB + 4) : (float*)*(int*)((nint)pC + 4);
            float* second = (order != 0) ? (float*)*(int*)((nint)pC + 4) : (float*)*(int*)((nint)pB + 4);
            float* result = (float*)*(int*)((nint)pPS + 4);
            for (int i = 0; i < length; i++) {
                int re = i * 2;
                int im = re + 1;
                // Real part of (A + first·e^(−j120°) + second·e^(+j120°)) / 3. With order zero
                // this is (A + a·B + a²·C) / 3, where a = e^(j120°).
                result[re] = (float)(((double)first[re] * (double)cos120 + a[re] + (double)first[im] * (double)sin120 + (double)second[re] * (double)cos120 - (double)second[im] * (double)sin120) / 3d);
                result[im] = (float)((a[im] - (double)first[re] * (double)sin120 + (double)first[im] * (double)cos120 + (double)second[re] * (double)sin120 + (double)second[im] * (double)cos120) / 3d);
            }
        }
    }

    /// <summary>
    /// Computes the complex product of each voltage vector and the conjugate of its current vector,
    /// and stores the extremes of each part.
    /// </summary>
    internal static unsafe void ComputeComplexPower(CDataSet* pDataSet, CVectorRecordSet* pPower, CVectorRecordSet* pV, CVectorRecordSet* pI)
    {
        if (*(byte*)pPower == 0) {
            int length = *(int*)((nint)pDataSet + 240);
            SetVectorLength(pPower, length);
            float* voltage = (float*)*(int*)((nint)pV + 4);
            float* current = (float*)*(int*)((nint)pI + 4);
            float* power = (float*)*(int*)((nint)pPower + 4);
            // The extremes start at zero rather than at the first point, so the stored maximum is
            // never below 0 and the minimum never above 0.
            float maxRe = 0f;
            float maxIm = 0f;
            float minRe = 0f;
            float minIm = 0f;
            for (int i = 0; i < length; i++) {
                int re = i * 2;
                int im = re + 1;
                // Re(V·conj(I)) = Vr·Ir + Vi·Ii; for V = (10, 0) and I = (2, 1) this gives 20.
                float real = (float)((double)voltage[re] * (double)current[re] + (double)current[im] * (double)voltage[im]);
                power[re] = real;
                // Im(V·conj(I)) = Ir·Vi − Vr·Ii; for the same values, 0 − 10 gives −10.
                float imag = (float)((double)current[re] * (double)voltage[im] - (double)voltage[re] * (double)current[im]);
                power[im] = imag;
                if (real > maxRe) {
                    maxRe = real;
                }
                if (real < minRe) {
                    minRe = real;
                }
                if (imag > maxIm) {
                    maxIm = imag;
                }
                if (imag < minIm) {
                    minIm = imag;
                }
            }
            *(float*)((nint)pPower + 8) = maxRe;
            *(float*)((nint)pPower + 8 + 4) = maxIm;
            *(float*)((nint)pPower + 16) = minRe;
            *(float*)((nint)pPower + 16 + 4) = minIm;
        }
    }

    /// <summary>
    /// Converts each vector of a filled vector set into an angle in degrees through
    /// GetVectorAngleDegrees, then sets the axis limits.
    /// </summary>
    internal static unsafe void ComputeAngles(CDataSet* pDataSet, CDataRecordSet* pAngle, CVectorRecordSet* pVectorSet)
    {
        // This guard tests the flag byte at +4 of the data record set, not at +0 as the vector
        // sets use.
        if (*(byte*)((nint)pAngle + 4) == 0) {
            int length = *(int*)((nint)pDataSet + 240);
            bxq(pAngle, length);
            CVector* vector = (CVector*)*(int*)((nint)pVectorSet + 4);
            float* angles = (float*)*(int*)((nint)pAngle + 8);
            // Element 0 is read unconditionally and seeds both extremes, so length must be at
            // least 1.
            float maximum = GetVectorAngleDegrees(vector);
            float minimum = maximum;
            *angles = maximum;
            for (int i = 1; i < length; i++) {
                // Each CVector takes 8 bytes, a real and an imaginary float.
                vector = (CVector*)((nint)vector + 8);
                float angle = GetVectorAngleDegrees(vector);
                angles[i] = angle;
                maximum = (angle > maximum) ? angle : maximum;
                minimum = (angle < minimum) ? angle : minimum;
            }
            *(float*)((nint)pAngle + 12) = maximum;
            *(float*)((nint)pAngle + 16) = minimum;
            // Axis limits are derived only after the max/min at offsets 12 and 16 are stored,
            // since SetAxisLimits reads them.
            SetAxisLimits(pAngle);
        }
    }

    /// <summary>
    /// Computes real / |vector| for each vector, the cosine of its angle, and stores the results
    /// with their extremes and axis limits.
    /// </summary>
    internal static unsafe void ComputePowerFactor(CDataSet* pDataSet, CDataRecordSet* pPower, CVectorRecordSet* pVectorSet)
    {
        if (*(byte*)((nint)pPower + 4) == 0) {
            int length = *(int*)((nint)pDataSet + 240);
            bxq(pPower, length);
            float* vectors = (float*)*(int*)((nint)pVectorSet + 4);
            float* factors = (float*)*(int*)((nint)pPower + 8);
            // The first pair is handled outside the loop so that it can seed the maximum and
            // minimum.
            double imag = vectors[1];
            double real = vectors[0];
            float magnitude = (float)Math.Sqrt(real * real + imag * imag);
            float factor;
            // A zero-length vector would divide by zero, so it gets a factor of 0.
            if (magnitude == 0f) {
                factor = 0f;
            } else {
                // For the vector (3, 4) the magnitude is 5 and the factor 3 / 5 = 0.6; results
                // always fall within −1 to 1.
                factor = (float)((double)vectors[0] / (double)magnitude);
            }
            float maximum = factor;
            float minimum = factor;
            *factors = factor;
            for (int i = 1; i < length; i++) {
                imag = vectors[i * 2 + 1];
                real = vectors[i * 2];
                magnitude = (float)Math.Sqrt(real * real + imag * imag);
                if (magnitude == 0f) {
                    factor = 0f;
                } else {
                    factor = (float)((double)vectors[i * 2] / (double)magnitude);
                }
                factors[i] = factor;
                maximum = (factor > maximum) ? factor : maximum;
                minimum = (factor < minimum) ? factor : minimum;
            }
            *(float*)((nint)pPower + 12) = maximum;
            *(float*)((nint)pPower + 16) = minimum;
            SetAxisLimits(pPower);
        }
    }

    /// <summary>
    /// Derives plot limits from the max (+12) and min (+16): the upper limit goes to +28 and the
    /// lower to +32, and any non-zero limit is at least 0.5 in size.
    /// </summary>
    internal static unsafe void SetAxisLimits(CDataRecordSet* pRecordSet)
    {
        float maximum = *(float*)((nint)pRecordSet + 12);
        float minimum = *(float*)((nint)pRecordSet + 16);
        // All-non-negative data: the lower limit is 0 and the upper is the larger extreme, raised
        // to 0.5 if smaller, so max 0.3, min 0.1 gives 0.5 to 0.
        if (maximum > 0f && minimum >= 0f) {
            float top = (maximum > minimum) ? maximum : minimum;
            *(float*)((nint)pRecordSet + 28) = (top < 0.5f) ? 0.5f : top;
            *(float*)((nint)pRecordSet + 32) = 0f;
        } else if (maximum < 0f && minimum < 0f) {
            // All-negative data: the upper limit is 0 and the lower is the more negative extreme,
            // capped at −0.5, so max −2, min −3 gives 0 to −3.
            float bottom = (maximum < minimum) ? maximum : minimum;
            *(float*)((nint)pRecordSet + 28) = 0f;
            *(float*)((nint)pRecordSet + 32) = (bottom > -0.5f) ? -0.5f : bottom;
        } else {
            // Mixed signs, or both extremes zero: symmetric limits of ± the larger magnitude, at
            // least 0.5. So max 0.2, min −0.8 gives ±0.8, and 0 and 0 give ±0.5.
            float absMax = (maximum > 0f) ? maximum : (-maximum);
            float absMin = (minimum > 0f) ? minimum : (-minimum);
            float largest = (absMax > absMin) ? absMax : absMin;
            float bound = (largest < 0.5f) ? 0.5f : largest;
            *(float*)((nint)pRecordSet + 28) = bound;
            *(float*)((nint)pRecordSet + 32) = -bound;
        }
    }

    /// <summary>
    /// Each point is a voltage/current quotient, dividing by |I|². The extremes start at zero as in
    /// ComputeComplexPower.
    /// </summary>
    internal static unsafe void ComputeImpedance(CDataSet* pDataSet, CVectorRecordSet* pImpedance, CVectorRecordSet* pVoltage, CVectorRecordSet* pCurrent)
    {
        // Output is built only once, like the other vector results; skipped when the flag byte is
        // set.
        if (*(byte*)pImpedance == 0) {
            int length = *(int*)((nint)pDataSet + 240);
            SetVectorLength(pImpedance, length);
            float maxRe = 0f;
            float maxIm = 0f;
            float minRe = 0f;
            float minIm = 0f;
            float* impedance = (float*)*(int*)((nint)pImpedance + 4);
            float* current = (float*)*(int*)((nint)pCurrent + 4);
            float* voltage = (float*)*(int*)((nint)pVoltage + 4);
            for (int i = 0; i < length; i++) {
                int re = i * 2;
                int im = re + 1;
                float currentIm = current[im];
                double imagD = currentIm;
                float currentRe = current[re];
                double realD = currentRe;
                // |I|² is held as a float and serves as the shared denominator of both parts.
                float denominator = (float)(realD * realD + imagD * imagD);
                float real;
                float imag;
                // When |I|² is below 0.01 the point is set to 0 + 0j instead of dividing by a
                // near-zero value.
                if (denominator < 0.01) {
                    real = 0f;
                    imag = 0f;
                } else {
                    float voltageIm = voltage[im];
                    float voltageRe = voltage[re];
                    // V = (10, 4) and I = (2, 0) give |I|² = 4, real = 20 / 4 = 5 and imag = 8 / 4
                    // = 2, which matches (10 + 4j) / 2.
                    real = (float)(((double)voltageRe * (double)currentRe + (double)voltageIm * (double)currentIm) / denominator);
                    imag = (float)(((double)currentRe * (double)voltageIm - (double)voltageRe * (double)currentIm) / denominator);
                }
                impedance[re] = real;
                impedance[im] = imag;
                if (real > maxRe) {
                    maxRe = real;
                }
                if (real < minRe) {
                    minRe = real;
                }
                if (imag > maxIm) {
                    maxIm = imag;
                }
                if (imag < minIm) {
                    minIm = imag;
                }
            }
            *(float*)((nint)pImpedance + 8) = maxRe;
            *(float*)((nint)pImpedance + 8 + 4) = maxIm;
            *(float*)((nint)pImpedance + 16) = minRe;
            *(float*)((nint)pImpedance + 16 + 4) = minIm;
        }
    }

    /// <summary>
    /// Finds the largest and smallest real and imaginary parts over the pairs from begin up to but
    /// not including end. The two parts are tracked separately, so the max or min vector may not
    /// match any single stored point.
    /// </summary>
    internal static unsafe void FindVectorExtremes(CVectorRecordSet* pVectorRecord, CVector* max, CVector* min, int begin, int end)
    {
        float* items = (float*)*(int*)((nint)pVectorRecord + 4);
        float* maxValue = (float*)max;
        float* minValue = (float*)min;
        // Both results start from element begin, which is read even when end ≤ begin + 1. In that
        // case the loop does not run and both results equal that element.
        maxValue[0] = items[begin * 2];
        maxValue[1] = items[begin * 2 + 1];
        minValue[0] = items[begin * 2];
        minValue[1] = items[begin * 2 + 1];
        for (int i = begin + 1; i < end; i++) {
            float real = items[i * 2];
            if (real > maxValue[0]) {
                maxValue[0] = real;
            }
            float imag = items[i * 2 + 1];
            if (imag > maxValue[1]) {
                maxValue[1] = imag;
            }
            if (real < minValue[0]) {
                minValue[0] = real;
            }
            if (imag < minValue[1]) {
                minValue[1] = imag;
            }
        }
    }

    /// <summary>
    /// Copies the real part of each vector into a scalar series, records its extremes, and sets the
    /// axis limits from them.
    /// </summary>
    internal static unsafe void ExtractRealParts(CDataSet* pDataSet, CDataRecordSet* pMagnitude, CVectorRecordSet* pVectorSet)
    {
        if (*(byte*)((nint)pMagnitude + 4) == 0) {
            int length = *(int*)((nint)pDataSet + 240);
            bxq(pMagnitude, length);
            float* magnitudes = (float*)*(int*)((nint)pMagnitude + 8);
            float* vectors = (float*)*(int*)((nint)pVectorSet + 4);
            float maximum = vectors[0];
            float minimum = maximum;
            *magnitudes = maximum;
            for (int i = 1; i < length; i++) {
                // Only even slots are read; the imaginary parts are skipped.
                float value = vectors[i * 2];
                magnitudes[i] = value;
                maximum = (value > maximum) ? value : maximum;
                minimum = (value < minimum) ? value : minimum;
            }
            *(float*)((nint)pMagnitude + 12) = maximum;
            *(float*)((nint)pMagnitude + 16) = minimum;
            SetAxisLimits(pMagnitude);
        }
    }

    /// <summary>
    /// Multiplies every real and imaginary part by N in place, then rewrites the stored max and min
    /// vectors from the scaled values.
    /// </summary>
    internal static unsafe void ScaleVectors(CVectorRecordSet* pV, float N, int length)
    {
        float* vectors = (float*)*(int*)((nint)pV + 4);
        // Element 0 is scaled here, before the loop changes it, so the seeds are not scaled twice.
        // Computing extremes after scaling keeps them correct even when N is negative.
        float firstIm = (float)((double)vectors[1] * (double)N);
        float firstRe = (float)((double)vectors[0] * (double)N);
        float minIm = firstIm;
        float minRe = firstRe;
        float maxIm = firstIm;
        float maxRe = firstRe;
        // The loop starts again at 0 and scales element 0 in place once.
        for (int i = 0; i < length; i++) {
            float real = (float)((double)vectors[i * 2] * (double)N);
            vectors[i * 2] = real;
            float imag = (float)((double)vectors[i * 2 + 1] * (double)N);
            vectors[i * 2 + 1] = imag;
            if (real < minRe) {
                minRe = real;
            }
            if (real > maxRe) {
                maxRe = real;
            }
            if (imag < minIm) {
                minIm = imag;
            }
            if (imag > maxIm) {
                maxIm = imag;
            }
        }
        *(float*)((nint)pV + 8) = maxRe;
        *(float*)((nint)pV + 8 + 4) = maxIm;
        *(float*)((nint)pV + 16) = minRe;
        *(float*)((nint)pV + 16 + 4) = minIm;
    }

    /// <summary>
    /// Negates the imaginary part of each vector in place, turning each vector into its conjugate,
    /// and refreshes only the imaginary extremes; the real extremes at +8 and +16 are left as they
    /// were.
    /// </summary>
    internal static unsafe void ConjugateVectors(CVectorRecordSet* pV, int length)
    {
        // Pointing 4 bytes past the buffer start puts index 0 on the first imaginary part; a
        // stride of 2 then visits only imaginary parts.
        float* imaginary = (float*)(*(int*)((nint)pV + 4) + 4);
        float first = -*imaginary;
        float minimum = first;
        float maximum = first;
        // The extremes are found again from the negated values rather than by swapping the old
        // ones.
        for (int i = 0; i < length; i++) {
            float value = -imaginary[i * 2];
            imaginary[i * 2] = value;
            if (value < minimum) {
                minimum = value;
            }
            if (value > maximum) {
                maximum = value;
            }
        }
        *(float*)((nint)pV + 8 + 4) = maximum;
        *(float*)((nint)pV + 16 + 4) = minimum;
    }

    /// <summary>
    /// Runs a sliding DFT over a window of several cycles, and only when the int at data-set offset
    /// 64 is 50 or 60; any other value leaves the output untouched.
    /// </summary>
    internal static unsafe void ComputeMultiCycleVectors(CDataSet* pDataSet, CVectorRecordSet* pVectorSet, CDataRecordSet* pData)
    {
        int frequency = *(int*)((nint)pDataSet + 64);
        if (frequency == 50 || frequency == 60) {
            if (*(byte*)pVectorSet == 0) {
                SetVectorLength(pVectorSet, *(int*)((nint)pDataSet + 240));
                frequency = *(int*)((nint)pDataSet + 64);
                // Samples per cycle: the int at offset 68 divided by the one at 64. At 50 with 64
                // per cycle, the window below becomes 320 samples.
                int cycleSamples = *(int*)((nint)pDataSet + 68) / frequency;
                int samples;
                if (frequency == 50) {
                    samples = cycleSamples * 5;
                } else {
                    samples = cycleSamples * 3;
                }
                // At 50 the window spans 5 cycles and the basis turns twice across it. At 60 it
                // spans 3 cycles and turns once.
                int harmonic = (frequency != 50) ? 1 : 2;
                ComputeSlidingDft((CVector*)*(int*)((nint)pVectorSet + 4), (float*)*(int*)((nint)pData + 8), *(int*)((nint)pDataSet + 240), samples, harmonic);
            }
        }
    }

    /// <summary>
    /// This is the same sliding DFT as ComputeHarmonicVectors with no phase correction. The caller owns pVector, which
    /// must hold length pairs with length ≥ samples.
    /// </summary>
    internal static unsafe void ComputeSlidingDft(CVector* pVector, float* pBuffer, int length, int samples, int harmonic)
    {
        // Same allocation rule as in ComputeHarmonicVectors: samples × 4 bytes, pinned to
        // uint.MaxValue when the count is out of range.
        float* pCos = (float*)djx((uint)samples <= 1073741823u ? (uint)(samples << 2) : uint.MaxValue);
        float* pSin = (float*)djx((uint)samples <= 1073741823u ? (uint)(samples << 2) : uint.MaxValue);
        float* vectors = (float*)pVector;
        float real = 0f;
        float imag = 0f;
        int slot = 0;
        float half = samples >> 1;
        for (int i = 0, step = 0; i < samples; i++, step += harmonic * 2) {
            double angle = (float)step * 3.1415927410125732 / (float)samples;
            pCos[i] = (float)((double)(float)Math.Cos(angle) / (double)half / 1.4142136573791504);
            float sine = (float)((double)(float)Math.Sin(angle) / (double)half / 1.4142136573791504);
            pSin[i] = sine;
            float sample = pBuffer[i];
            real = (float)((double)sample * (double)pCos[i] + real);
            imag = (float)((double)sample * (double)sine + imag);
            vectors[i * 2] = real;
            vectors[i * 2 + 1] = imag;
        }
        // The first window's entries all receive the final full-window sum, not the partial sums
        // written above.
        for (int i = 0; i < samples; i++) {
            vectors[i * 2] = real;
            vectors[i * 2 + 1] = imag;
        }
        // O(1) update per sample: add (new − oldest) × the coefficient at slot; slot equals i mod
        // samples.
        for (int i = samples; i < length; i++) {
            float delta = (float)((double)pBuffer[i] - (double)pBuffer[i - samples]);
            real = (float)((double)pCos[slot] * (double)delta + real);
            imag = (float)((double)pSin[slot] * (double)delta + imag);
            vectors[i * 2] = real;
            vectors[i * 2 + 1] = imag;
            slot = (slot + 1 < samples) ? slot + 1 : 0;
        }
        djt((void*)pCos);
        djt((void*)pSin);
    }

    internal static unsafe void DoPQDiagramDataExchange(CPQDiagram* p, CDataExchange* pDX)
    {
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CPQDiagram* p)
    {
        return GetPQDiagramMessageMap();
    }

    /// <summary>
    /// After calling dkj, the whole client area of the window handle at offset 32 is invalidated
    /// (null rectangle) without erasing the background.
    /// </summary>
    internal static unsafe void OnSizePQDiagram(CPQDiagram* p, uint nType, int cx, int cy)
    {
        dkj((CWnd*)p);
        InvalidateRect((HWND__*)*(int*)((nint)p + 32), 0, 0);
    }

    internal static unsafe void InvalidatePQDiagram(CPQDiagram* p)
    {
        InvalidateRect((HWND__*)*(int*)((nint)p + 32), 0, 0);
    }

    /// <summary>
    /// Acts only when the diagram already holds a graph set at offset 168 and an active graph set
    /// is given. The byte at offset 172 records an activation that has not yet been matched by a
    /// deactivation.
    /// </summary>
    internal static unsafe void OnActivatePQDiagram(CPQDiagram* p, int bActive, CView* pActivateView, CGraphSet* pActiveGraphSet)
    {
        uint graphSet = (uint)*(int*)((nint)p + 168);
        if (graphSet != 0u && pActiveGraphSet != null) {
            if (bActive != 0) {
                *(sbyte*)((nint)p + 172) = 1;
                // When the active set's byte at +130 is set, the diagram switches to that set if
                // it differs from the current one, redraws, and calls dki with 1; otherwise dki
                // gets 0.
                if (*(byte*)((nint)pActiveGraphSet + 130) != 0) {
                    if ((nint)(int)graphSet != (nint)pActiveGraphSet) {
                        BindPQDiagramGraphSet(p, pActiveGraphSet);
                        InvalidateRect((HWND__*)*(int*)((nint)p + 32), 0, 0);
                    }
                    dki((CWnd*)p, 1);
                } else {
                    dki((CWnd*)p, 0);
                }
            } else {
                // On deactivation, dki(0) is called only if no activation was recorded since the
                // last one; the flag is then cleared either way.
                if (*(byte*)((nint)p + 172) == 0) {
                    dki((CWnd*)p, 0);
                }
                *(sbyte*)((nint)p + 172) = 0;
            }
        }
    }

    /// <summary>
    /// Each label is a 132-byte entry in the array whose pointer sits at offset 396; index picks
    /// the entry, and the caption goes to its start.
    /// </summary>
    internal static unsafe void SetRIGraphLabel(CRIGraph* p, int index, sbyte* labelCaption, CColorSet* pColorSet)
    {
        int offset = index * 132;
        diw((ATL.an*)(offset + *(int*)((nint)p + 396)), labelCaption);
        if (pColorSet != null) {
            *(int*)pColorSet = 16777215;
            cdn((CColorSet*)(*(int*)((nint)p + 396) + offset + 28), pColorSet);
            cdn((CColorSet*)(*(int*)((nint)p + 396) + offset + 116), pColorSet);
        }
    }

    internal static unsafe int dca(CRIGraph* p)
    {
        return *(int*)((nint)p + 204);
    }

    internal static unsafe void SetRIGraphFontSize(CRIGraph* p, int fontSize)
    {
        tagLOGFONTA* logFont = (tagLOGFONTA*)((nint)p + 40);
        *(int*)logFont = -fontSize;
        // djz is called on the font object at offset 100 before CreateFontIndirectA's new handle
        // is passed to dkw.
        CGdiObject* font = (CGdiObject*)((nint)p + 100);
        djz(font);
        dkw(font, (void*)CreateFontIndirectA(logFont));
    }

    internal static unsafe void SetRealImageCaptions(CRIGraph* p, sbyte* real, sbyte* image)
    {
        diw((ATL.an*)((nint)p + 376), real);
        diw((ATL.an*)((nint)p + 380), image);
    }

    /// <summary>
    /// Binds four dialog control IDs to the control objects embedded in the dialog at the given
    /// offsets, through MFC's DDX_Control.
    /// </summary>
    internal static unsafe void DoSelectColorDialogDataExchange(CSelectColorDialog* p, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1041, (CWnd*)((nint)p + 256));
        DDX_Control(pDX, 1036, (CWnd*)((nint)p + 384));
        DDX_Control(pDX, 1040, (CWnd*)((nint)p + 528));
        DDX_Control(pDX, 1031, (CWnd*)((nint)p + 672));
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CSelectColorDialog* p)
    {
        return GetSelectColorDialogMessageMap();
    }

    internal static unsafe void dcv(CSelectColorDialog* p)
    {
        ddd(p);
        cyv();
        djp((CDialog*)p);
    }

    internal static unsafe void AddColorItem(CSelectColorDialog* p, CColorSet* colorSet, sbyte* text)
    {
        // An 8-byte copy of the color set is made on the heap; it is the copy, not the caller's
        // object, that goes to cdu with the text.
        CColorSet* copy = (CColorSet*)@new(8u);
        int first = *(int*)colorSet;
        *(int*)((nint)copy + 4) = *(int*)((nint)colorSet + 4);
        *(int*)copy = first;
        cdu((ap*)((nint)p + 172), text, copy);
        // The list box at offset 672 gets the text and the color set's second int.
        ccj((CColorListBox*)((nint)p + 672), text, (uint)*(int*)((nint)colorSet + 4));
    }

    /// <summary>
    /// Binds five control IDs to embedded control objects; ID 1001 maps to the check list at offset
    /// 184.
    /// </summary>
    internal static unsafe void DoSelectWave6203DataExchange(CSelectWave6203Form* p, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1076, (CWnd*)((nint)p + 320));
        DDX_Control(pDX, 1077, (CWnd*)((nint)p + 456));
        DDX_Control(pDX, 1078, (CWnd*)((nint)p + 592));
        DDX_Control(pDX, 1001, (CWnd*)((nint)p + 184));
        DDX_Control(pDX, 1075, (CWnd*)((nint)p + 728));
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CSelectWave6203Form* p)
    {
        return GetSelectWave6203MessageMap();
    }

    /// <summary>
    /// Calls djk with 0 for every item in the check list at offset 184.
    /// </summary>
    internal static unsafe void UncheckAllWave6203Items(CSelectWave6203Form* p)
    {
        CCheckListBox* list = (CCheckListBox*)((nint)p + 184);
        // The item count is fetched again on each pass through SendMessageA, using the handle at
        // offset 216, which lies 32 bytes into that list.
        for (int index = 0; index < SendMessageA((HWND__*)*(int*)((nint)p + 216), 395u, 0u, 0); index++) {
            djk(list, index, 0);
        }
    }

    /// <summary>
    /// Same loop as UncheckAllWave6203Items, passing 1 to djk for each item.
    /// </summary>
    internal static unsafe void CheckAllWave6203Items(CSelectWave6203Form* p)
    {
        CCheckListBox* list = (CCheckListBox*)((nint)p + 184);
        for (int index = 0; index < SendMessageA((HWND__*)*(int*)((nint)p + 216), 395u, 0u, 0); index++) {
            djk(list, index, 1);
        }
    }

    /// <summary>
    /// Reads the selected page from the control handle at offset 760, then gives 5 to dki for that
    /// page's control (1076, 1077 or 1078) and 0 for the other two.
    /// </summary>
    internal static unsafe void OnTabSelChangeSelectWave6203(CSelectWave6203Form* p, tagNMHDR* pNMHDR, int* pResult)
    {
        int page = SendMessageA((HWND__*)*(int*)((nint)p + 760), 4875u, 0u, 0);
        // Page values other than 0, 1 and 2 change no control, but the result is still set to 0.
        if (page == 0) {
            dki(dkg((CWnd*)p, 1076), 5);
            dki(dkg((CWnd*)p, 1077), 0);
            dki(dkg((CWnd*)p, 1078), 0);
        } else if (page == 1) {
            dki(dkg((CWnd*)p, 1076), 0);
            dki(dkg((CWnd*)p, 1077), 5);
            dki(dkg((CWnd*)p, 1078), 0);
        } else if (page == 2) {
            dki(dkg((CWnd*)p, 1076), 0);
            dki(dkg((CWnd*)p, 1077), 0);
            dki(dkg((CWnd*)p, 1078), 5);
        }
        *pResult = 0;
    }

    /// <summary>
    /// Binds control 1002 to the object at offset 320 and control 1001 to the object at offset 184.
    /// </summary>
    internal static unsafe void DoSelectWaveDataExchange(CSelectWaveForm* p, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1002, (CWnd*)((nint)p + 320));
        DDX_Control(pDX, 1001, (CWnd*)((nint)p + 184));
    }

    internal static unsafe AFX_MSGMAP* GetMessageMap(CSelectWaveForm* p)
    {
        return GetSelectWaveMessageMap();
    }
}
