/*
 * A name/value pair, and a keyed collection of such pairs.
 */
using System;

namespace DeviceDataSet
{
	public class Information
	{
	    protected string m_name;
	    protected string m_value;

	    /// <summary>
	    /// value starts as an empty string; name starts null.
	    /// </summary>
	    public Information()
	    {
	        m_value = "";
	    }

	    public string name
	    {
	        get
	        {
	            return m_name;
	        }

	        set
	        {
	            m_name = value;
	        }
	    }

	    public string value
	    {
	        get
	        {
	            return m_value;
	        }

	        set
	        {
	            m_value = value;
	        }
	    }
	}

	public class Informations : Setpoint.CCollection<Information>
	{
	    public Information Add(String key, Information analogdata)
	    {
	        // Returns the same object that was passed in, so the call can be used inline.
	        BaseSet(key, analogdata);
	        return analogdata;
	    }
	}
}
