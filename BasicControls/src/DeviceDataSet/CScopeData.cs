/*
 * Holds curve parameter sets in string-keyed collections two levels deep: a CurveDataset holds
 * CurveDatas, each of which holds CurveData items.
 */
using System.Windows.Forms;
using Setpoint;

namespace DeviceDataSet
{
    public class CurveData 
	{

		/// <summary>
		/// Current, Time, A and B default to 1, and p defaults to 0.
		/// </summary>
		protected double m_current=1;
		protected double m_time=1;
		protected double m_A=1;
		protected double m_p=0;
		protected double m_B=1;
		protected string m_ID;
        


		public CurveData()
		{
		}

		public string ID
		{
			get{ return m_ID; }
			set{ m_ID = value; }
		}
		public double Current
		{
			get{ return m_current; }
			set{ m_current = value; }
		}
		public double Time
		{
			get{ return m_time; }
			set{ m_time = value; }
		}
		public double A
		{
			get{ return m_A; }
			set{ m_A = value; }
		}
		
		public double p
		{
			get{ return m_p; }
			set{ m_p = value; }
		}

		public double B
		{
			get{ return m_B; }
			set{ m_B = value; }
		}
        
	}

    public class CurveDatas : CCollection<CurveData>

	{
		public string ID;
        public string curveValue;
        public CurveData Add(string key, CurveData curvedata)
        {
            // Stored through BaseSet under the key; the same object is returned so the call can be
            // used inline.
            BaseSet(key, curvedata);
            return curvedata;
        }

	}

    public class CurveDataset : CCollection<CurveDatas> 
	{
		public string ID;
        public string curveValue;
        public CurveDatas Add(string key, CurveDatas curvedatas)
        {
            // Stored through BaseSet under the key; the collection passed in is returned.
            BaseSet(key, curvedatas);
            return curvedatas;
        }

	}
}
