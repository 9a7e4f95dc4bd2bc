/*
 * Base for data flows: declares the read and save contract for raw registers and setpoints, holds
 * the connection and state flags, and gives local defaults. Those defaults are the "LOCAL" type,
 * no lock, no error text and "None" as the connection name. OnInitialize marks the flow connected
 * and Close clears that flag and raises OnClose.
 */
using System;
using Setpoint;
using Communication;
using System.Windows.Forms;

namespace DeviceDataSet
{
	public abstract class CDataFlow 
	{
		protected CConnection m_Connection;
		protected bool		m_bConnected;
		protected bool		m_bEnableMessage;
		protected int		m_InvalidSetpointCount;
		public  System.EventHandler OnClose;
		/// <summary>
		/// Starts true; the reconnect loop in the communication flow runs only while it stays true.
		/// </summary>
		protected bool		m_bEthernetReconnect = true;

        protected string m_UserName;
		protected CDataSet	m_DataSet;

		
        public CDataFlow()
        {
            m_bConnected = false;
            m_bEnableMessage = true;
            m_InvalidSetpointCount =0;
            OnClose = null;
        }
 
		public abstract bool IsLocalMode { get; } 
		public abstract bool LoadData(CSetpoints setpoints);
		public abstract bool LoadData(CSetpoint setpoint, int length);
		public abstract bool LoadData(CSetpoint setpoint);

		/// <summary>Loads one setpoint; at DEBUG level a failure goes to the debug output only.</summary>
		public virtual bool LoadData(CSetpoint setpoint, Utility.CMessages.MsgLVL level)
		{
			// The result is the same at every level; only DEBUG writes a failure to the debug
			// output.
			bool loaded = LoadData(setpoint);
			if (!loaded && level == Utility.CMessages.MsgLVL.DEBUG)
				Utility.CMessages.ShowDebugErrorMessage("Failed to load " + setpoint.ID);
			return loaded;
		}
		public abstract bool SaveData(CSetpoints setpoints, bool forceSave=false);
		public abstract bool SaveData(CSetpoint setpoint);

		public abstract int LoadData(int register);
		public abstract int LoadData32(int register);
		public abstract bool LoadData(int register, int[] data);
		public abstract bool LoadData(int register, int[] data, int start, int length);
		public abstract bool SaveData(int register, int[] data);
		public abstract bool SaveData(int register, int data);
		public abstract bool SaveData32(int register, int data);

        public string UserName
        {
            get { return m_UserName; } 
            set { m_UserName = value; }
        }

        public virtual string DataFlowType 
		{
			get { return "LOCAL"; }	
		}

		public bool isEthernetConnection
		{
			get
			{
				// True only when the connection is a CEthernet instance.
				return (m_Connection!=null && m_Connection is CEthernet) ;
			}
		}

		public virtual string ConnectionName 
		{
			get { return "None"; }
		}

		public virtual string LastErrorMessage 
		{
			get { return "";}
		}

		public virtual bool IsConnected 
		{
			get { return m_bConnected; }
			set { m_bConnected = value; }
		}

		public virtual bool EthernetReconnect 
		{
			get { return m_bEthernetReconnect; }
			set { m_bEthernetReconnect = value; }
		}

		/// <summary>
		/// Reads false and ignores writes, so callers that save and restore Lock change nothing on
		/// a local flow.
		/// </summary>
		public virtual bool Lock
		{
			get { return false; }
			set {  }
		}

		public int InvalidSetpointCount
		{
			get {return m_InvalidSetpointCount;}
		}

		public virtual bool OnInitialize(CDataSet dataSet)
		{
			m_DataSet = dataSet;
			// IsConnected reports true from here until Close.
			m_bConnected = true;
			return true;
		}
        
        public virtual void Close()
        {
            m_bConnected = false;
            // Raised after the flag is cleared, with null event arguments.
            if(OnClose != null) 
				OnClose(this, null);
        }
   }
}
