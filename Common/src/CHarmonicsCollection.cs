/*
 * Computes harmonic data for each record: Calculate builds a table of cosine and sine values
 * scaled by √2 / samplePerCycle over one cycle for each harmonic, passes each record's float
 * samples and that table to CHarmonicData.Calculation, and adds the result to DataCollection under
 * the record's key.
 */
using System;

namespace Common
{
  public class CHarmonicsCollection
  {
    public int SamplePerCycle;
    public int DataLength;
    public CCollection<CHarmonicData> DataCollection;
    public int PhaseSelection = 0;
    public bool HarmonicWindowVisible = false;
    public int MarkPosition = 0;

    public CHarmonicsCollection(int dataLength, int samplePerCycle)
    {
      SamplePerCycle = samplePerCycle;
      DataLength = dataLength;
      DataCollection = new CCollection<CHarmonicData>();
    }

    public void Calculate(CRecordDataCollection records)
    {
      int samplePerCycle = SamplePerCycle;
      int harmonicsCount = samplePerCycle / 2;
      float factor = (float)(Math.Sqrt(2.0) / samplePerCycle);

      // Only rows 1 to harmonicsCount - 1 are filled and row 0 stays zero; with 32 samples per
      // cycle that is rows 1 to 15.
      CComplex[,] ExpTable = new CComplex[harmonicsCount, samplePerCycle];
      for (int i = 0; i < samplePerCycle; i++)
      {
        for (int j = 1; j < harmonicsCount; j++)
        {
          double alpha = 2.0 * Math.PI * i * j / samplePerCycle;
          ExpTable[j, i].R = (float)Math.Cos(alpha) * factor;
          ExpTable[j, i].I = (float)Math.Sin(alpha) * factor;
        }
      }

      for (int i = 0; i < records.Count; i++)
      {
        CHarmonicData data = new CHarmonicData();
        unsafe
        {
          float* x = (float*)((IntPtr)records[i]).ToPointer();
          data.Calculation(x, samplePerCycle, DataLength, ExpTable);
        }
        DataCollection.Add(records.GetKey(i), data);
      }
    }
  }
}
