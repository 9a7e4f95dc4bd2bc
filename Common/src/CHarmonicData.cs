/*
 * Fills Data so that each row j from 1 to N/2-1 holds, at every sample index, a running sum of up
 * to the last N samples. Each sample is weighted by cs[j, index mod N].
 */
namespace Common {
    public class CHarmonicData {
        public string ID;
        public string Unit;
        public CComplex[,] Data;

        public CHarmonicData() {
        }

        public unsafe void Calculation(float* pData, int N, int dataLength, CComplex[,] cs) {
            int center = N / 2;
            // pData must supply dataLength floats and cs needs N columns. Row 0 is never written
            // and stays zero.
            Data = new CComplex[center, dataLength];
            CComplex[] sum = new CComplex[center];
            for (int i = 0; i < center; i++) sum[i] = new CComplex(0, 0);

            for (int i = 0; i < N; i++) {
                float d = *pData++;
                for (int j = 1; j < center; j++) {
                    sum[j].R += d * cs[j, i].R;
                    sum[j].I += d * cs[j, i].I;
                    // While i is below N the window is still filling, so these entries are partial
                    // sums.
                    Data[j, i].R = sum[j].R;
                    Data[j, i].I = sum[j].I;
                }
            }

            int m = N - 1;
            for (int i = N; i < dataLength; i++) {
                // This equals i mod N only for power-of-two N; e.g. N = 8, i = 10 gives k = 2.
                int k = i & m;
                // Adding the newest sample and removing the one N back keeps sum over exactly N
                // samples.
                float d = *pData - *(pData - N);
                for (int j = 1; j < center; j++) {
                    sum[j].R += d * cs[j, k].R;
                    sum[j].I += d * cs[j, k].I;
                    Data[j, i].R = sum[j].R;
                    Data[j, i].I = sum[j].I;
                }
                pData++;
            }
        }
    }
}
