/*
 * Moves register values between setpoint objects and a connected device through a CProtocol,
 * retrying each access and coordinating with a background polling task. Each device access sets
 * Lock, which is forwarded to the CCommunicationTask so its polling thread pauses while a direct
 * read or write runs. Register-level methods release the lock only if they took it, while
 * setpoint-level methods set and clear it unconditionally. Bulk setpoint loads group consecutive
 * registers into runs no longer than the protocol's read limit and fetch each run with one
 * request. Writes go through WriteDataToCommunction, whose shared Written flag tells the save
 * methods whether to call StoreValue. A disconnect event is handled on the main form's thread,
 * where an Ethernet link gets reconnect attempts before the user is told.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Setpoint;
using Communication;
using Utility;

namespace DeviceDataSet
{
	public class CCommDataFlow : CDataFlow
	{
		protected CProtocol			m_Protocol;
        /// <summary>
        /// Background poller that receives the same protocol through the Protocol setter and owns
        /// the lock state read and written by Lock.
        /// </summary>
        protected CCommunicationTask m_CommTask;
        protected bool					m_Busy;
		/// <summary>
		/// Checked between setpoints by the bulk load and write loops; each of those loops resets
		/// it to false when it starts, so a cancel set before a call has no effect on it.
		/// </summary>
		protected bool					m_CancelReadWrite;
		/// <summary>
		/// When true, ReadDataFromCommunction reports success for any failure that is not a
		/// timeout.
		/// </summary>
		protected bool					m_IgnoreReadDataError;
		protected bool					m_IgnoreWriteDataError;
		protected CCommErrorHandler	m_CommErrorHandler;
        /// <summary>
        /// Set by the WriteDataToCommunction overloads to the outcome of their last write attempt;
        /// the setpoint save methods read it to decide on StoreValue and then clear it.
        /// </summary>
        protected bool Written = false;

		/// <summary>
		/// The interval becomes the polling task's timer period in milliseconds.
		/// </summary>
		public CCommDataFlow(int interval= 250) 
		{
			m_CommTask				= new CCommunicationTask(interval);
			m_Busy					= false;
			m_IgnoreWriteDataError	= false;
			m_IgnoreReadDataError	= false;
		}

		public override string DataFlowType 
		{
			get { return "COMM"; }	
		}

		public CCommErrorHandler CommErrorHandler 
		{
			get { return m_CommErrorHandler; }
			set { m_CommErrorHandler = value; }
		}

		public bool IgnoreWriteDataError 
		{
			get { return m_IgnoreWriteDataError; }
			set { m_IgnoreWriteDataError = value; }
		}

		public CProtocol Protocol
		{
			get {return m_Protocol; }
			set { 
				m_Protocol = value;
				// Keeps the polling task on the same protocol, so direct and background traffic
				// share one link.
				m_CommTask.Protocol		= value;
				}
		}

		public bool CancelReadWrite 
		{
			// Write-only; a cancel only takes effect at the next setpoint a bulk loop checks.
			set { m_CancelReadWrite = value; }
		}

		public bool Busy 
		{
			get { return m_Busy; }
			set { 
				m_Busy = value;
				// Besides the flag, switches the current cursor to the wait cursor or back to the
				// default.
				System.Windows.Forms.Cursor.Current = m_Busy? System.Windows.Forms.Cursors.WaitCursor: System.Windows.Forms.Cursors.Default;
				}
		}

		public CConnection Connection 
		{
			get {return m_Connection; }
			set {
				m_Connection = value;
                
                // Each assignment adds another CheckDeviceDisconnected subscription before the
                // delegate is handed to the connection.
                OnDeviceDisconnected += new DeviceDisconnected(CheckDeviceDisconnected);
                m_Connection.SetDisconnectedEvent(OnDeviceDisconnected);
                // Assigning a connection re-enables the read and multi-register write error
                // dialogs that a disconnect turned off.
                m_connected = true; 
			}
		}


        /// <summary>
        /// These four fields carry the arguments of the dialog-driven LoadData into
        /// OnConnectingCDF, whose callback signature only receives the dialog; m_finish holds the
        /// length.
        /// </summary>
        private int m_register;
        private int[] m_data;
        private int m_start;
        private int m_finish;
        protected DeviceDisconnected OnDeviceDisconnected;
        /// <summary>
        /// Cleared by a disconnect; while false, failed reads and failed multi-register writes
        /// return false without calling the error handler.
        /// </summary>
        private bool m_connected = false;
        /// <summary>
        /// Attempts made per read or write before giving up.
        /// </summary>
        protected int m_MaxTry = 4;

        protected void CheckDeviceDisconnected()
        {
            Console.WriteLine("Disconnected event");
            
            // BeginInvoke queues the handling on the main form's UI thread and returns at once, so
            // the message box and context switch run there.
            CDeviceContext.DeviceContext.MainForm.BeginInvoke((MethodInvoker)delegate
            {
                m_connected = false;

                Application.DoEvents();
                Application.DoEvents();
                Application.DoEvents();
                Thread.Sleep(100);


                // Only an Ethernet connection gets reconnect attempts; any other link, or a failed
                // reconnect, switches to the main context and shows the disconnection message.
                if (!isEthernetConnection || !tryToReconnect())
                {
                    CDeviceContext.DeviceContext.SwitchContextToMain(false);
                    FormInformation Msg = new FormInformation();
                    Msg.ShowMessage(this.m_Connection.Name + " device was disconnected. Please check the connection.", CDataSet.DataSet.Device.DeviceName, 3);
                }
            });
        }
        /// <summary>
        /// Returns true as soon as one Reconnect call succeeds, keeping the polling task locked
        /// meanwhile.
        /// </summary>
        private bool tryToReconnect()
        {
            int nTry = 2;
            bool connectSuccessful = false;
            Console.WriteLine("Try to reconnect ");
            // The lock is taken only if not already held, and restored to its previous state
            // afterwards.
            bool oldLock = Lock;
            if (!oldLock) Lock = true;
            Busy = true;
            Application.DoEvents();
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // The post-decrement lets the first three passes (nTry 2, 1, 0) run without checking
            // the clock; later passes go on only until EthernetTimeOut milliseconds have elapsed.
            // EthernetReconnect and IsConnected must stay true throughout, and each attempt starts
            // with a 500 ms pause.
            while (EthernetReconnect && IsConnected && ((nTry--) >= 0 || sw.ElapsedMilliseconds < ContextStaticVaris.EthernetTimeOut))
            {
                Application.DoEvents();
                Thread.Sleep(500);
                Console.WriteLine("Reconnect attempt");
                connectSuccessful = m_Connection.Reconnect();
                if (connectSuccessful)
                    break;
                Application.DoEvents();
            }
            sw.Stop();
            Busy = false;
            if (!oldLock) Lock = false;
            return connectSuccessful;
        }

        public override string ConnectionName 
		{
			get 
			{ 
				if(m_Connection != null)
					return m_Connection.Name; 
				else
					return "None";
			}
		}

		public CCommunicationTask CommTask 
		{
			get { return m_CommTask; }
		}

        /// <summary>
        /// Setting true blocks, pumping messages, until the polling thread ends its current pass.
        /// </summary>
        public override bool Lock
        {
            get
            {
                return m_CommTask.Lock;
            }

            set
            {
                m_CommTask.Lock = value;
            }
        }

		/// <summary>
		/// The connection is closed first, then the polling thread is stopped, then the base raises
		/// OnClose.
		/// </summary>
		public override void Close()
		{
			if(Connection != null)
				Connection.Close();
			m_CommTask.Close();
			base.Close();
		}

		public override string LastErrorMessage 
		{
			get { 
				// With no protocol assigned there is no error to report, so the text is empty.
				if(Protocol==null) return "";
				return Protocol.GetLastErrorMessage();}
		}

		public override bool IsLocalMode
		{
            get { return false; }
		}
		
		public override int LoadData32(int register)
		{
       
            int data = 0;
		    int[] rbuffer = new int[2];
			if(LoadData( register, rbuffer))
			{
				// Two 16-bit registers, low word first: {0x1234, 0x0005} gives 0x00051234. A
				// failed read returns 0, the same as a stored zero.
				data = rbuffer[0] + (rbuffer[1] << 16); 
			}
			return data;
		}

		/// <summary>
		/// Reads data.Length registers into data, making up to m_MaxTry attempts.
		/// </summary>
		public override bool LoadData(int register, int[] data)
		{
			bool fReturn = false;
			bool bWasLocked = Lock;
			if( ! bWasLocked) Lock = true;
			Busy = true;
            for (int iTry = 0; iTry < m_MaxTry; iTry++)
            {
                fReturn = Protocol.ReadData(register, data, data.Length);
                if (fReturn)
                    break;
            }
			Busy = false;
			if( ! bWasLocked ) Lock = false;
			return fReturn;
		}

		/// <summary>
		/// Shows a modal connecting dialog that performs the read through OnConnectingCDF; returns
		/// 1 for OK, -1 for Cancel and 0 for any other dialog result.
		/// </summary>
		public int LoadData(int register, int[] data, int start, int length, bool connecting)
		{
            int nReturn = 0;
            bool bWasLocked = Lock;

            if (!bWasLocked) Lock = true;
            Busy = true;
            m_register = register;
            m_data = data;
            m_start = start;
            m_finish = length;

            DialogConnect dialog = new DialogConnect();
            dialog.Message = "Connecting ...";
            dialog.OnConnecting += OnConnectingCDF;
 
            DialogResult nRet = dialog.ShowDialog();

            if(nRet == DialogResult.OK)
                nReturn = 1;
            else if (nRet == DialogResult.Cancel)
                nReturn = -1;
            else
            nReturn = 0;

            Busy = false;
            if (!bWasLocked) Lock = false;

            return nReturn;
		}

        /// <summary>
        /// With m_MaxTry 4, failures on attempts 0 to 2 set -1 and report the attempt number, while
        /// a failure on attempt 3 sets 0 and clears the message. A cancelling dialog stops the loop
        /// after a failure and leaves -1; success returns 1.
        /// </summary>
        private int OnConnectingCDF(DialogConnect sender, Object args)
        {
            int nReturn = 0;
            for (int iTry = 0; iTry < m_MaxTry; iTry++)
            {
                if (Protocol.ReadData(m_register, m_data, m_start, m_finish))
                {
                    nReturn = 1;
                    break;
                }
                else
                {
                    if (iTry < (m_MaxTry - 1))
                    {
                        nReturn = -1;
                        if (sender.IsCancelling)
                            break;
                        sender.Message = "Attempt " + (iTry + 1).ToString() + " failed. Trying again...";
                    }
                    else
                    {
                        nReturn = 0;
                        sender.Message = "";
                    }
                }
            }
            return nReturn;
        }

        /// <summary>
        /// A single read with no retries; the protocol's value is returned as is.
        /// </summary>
        public override int LoadData(int register)
		{
			bool bWasLocked = Lock;
			if( ! bWasLocked ) Lock = true;
			Busy = true;
			int rbuffer = Protocol.ReadData(register);
			Busy = false;
			if( ! bWasLocked ) Lock = false;
			return rbuffer;
        }

		public override bool LoadData(int register, int[] data, int start, int length)
		{
			bool bWasLocked = Lock;
			if( ! bWasLocked ) Lock = true;
			Busy = true;
			// Routed through ReadDataFromCommunction for retries and the error handler; note its
			// parameter order is count, then start.
			bool bReturn = ReadDataFromCommunction(register, data, length, start);
			Busy = false;
			if( ! bWasLocked ) Lock = false;
			return bReturn;
		}

		public override bool SaveData32(int register, int value)
		{
			// Splits into low and high word: 0x00051234 becomes {0x1234, 0x0005}. The shift is
			// arithmetic, so -1 becomes {0xFFFF, -1}.
			int[] data = {value & 0xFFFF, value>>16};
			return SaveData( register, data);
		}
		public override bool SaveData(int register, int[] data)
		{
			bool lock_flag = Lock;
			if( ! lock_flag ) Lock = true;
			// One write attempt with no retries or error handler.
			bool bResult = Protocol.WriteData(register, data, data.Length);
			Busy = false;
			if( ! lock_flag ) Lock = false;
			return bResult;
		}
		public override bool SaveData(int register, int data)
		{
			bool bWasLocked = Lock;
			if( ! bWasLocked ) Lock = true;
			Busy = true;
			// One write attempt with no retries or error handler.
			bool bReturn = Protocol.WriteData(register, data);
			Busy = false;
			if( ! bWasLocked ) Lock = false;
			return bReturn;
		}

		public override bool LoadData(CSetpoints setpoints )
        {
            System.Windows.Forms.Application.DoEvents();
			// A null collection makes the first callback check throw, and the catch turns that
			// into false.
			bool bReturn = setpoints != null;
			m_CancelReadWrite = false;
			try
			{
				if( 	setpoints.OnBeforeLoadSetpoints != null)
					 setpoints.OnBeforeLoadSetpoints(setpoints, setpoints.ID);
				Lock = true;
				Busy = true;
				m_InvalidSetpointCount = 0;
				Protocol.EnableException = false;
				bool b32Bit = false;
				int nStart = 0;
				int nCount=0;
				bool b32BitFirst = false;
				int spCount = setpoints.Count;
				// Reused by every run; a run ends once it reaches the read limit, so it never
				// needs more room than this.
				int[] rawData = new  int[Protocol.GetLimitCountForRead()];
				for(int i=0; i<spCount; i++)
				{
					b32BitFirst = false;
					if( m_CancelReadWrite ) break;
					CSetpoint theSetpoint = setpoints[i];
					// Setpoints with register 0 or -1 are not read; the next run starts after
					// them.
					if( theSetpoint.Register == -1 || theSetpoint.Register == 0 )
					{
						nStart = i+1;
						continue;
					}
					int sizeSetpoint = 0;
					if( theSetpoint.Next != null && theSetpoint.Next.Size > 1)
                    {
                        b32BitFirst = true;
					}
					if( sizeSetpoint == 0 )
					{
						b32Bit = true;
						nCount++;
						if(i< spCount-1 )// check the end of setpoins or not
						{
							// A run continues only while the next setpoint's register is exactly
							// one higher. It ends at the read limit, or when adding a
							// multi-register next setpoint would overflow: with a limit of 10 and
							// a next Size of 2, the run ends at 9 registers.
							if(setpoints[i+1].Register - theSetpoint.Register == 1)
							{
								b32Bit = (nCount >= Protocol.GetLimitCountForRead() );
                                if (!b32Bit)
                                {
                                    if (b32BitFirst && nCount == (Protocol.GetLimitCountForRead() - (theSetpoint.Next.Size - 1)))
                                       b32Bit = true;
                                }
							}
						}
					}
					if(b32Bit)
					{
						bReturn = true;
						// The run starts at setpoints[nStart]; for registers 100 to 104 followed
						// by 200, one read fetches 5 values from 100 and a later read fetches 1
						// from 200. A failed run ends the whole load, and earlier runs keep their
						// loaded values.
						if( !ReadDataFromCommunction(setpoints[nStart].Register, rawData, nCount))
						{
							bReturn = false;
							break;
						}
						if(bReturn)
						{
							for(int j=0; j<nCount; j++)
								setpoints[nStart+j].LoadFromDevice(rawData[j] );
							nStart = i+1;
							nCount =0;
						}
					}
				}
				// Validation runs only after a complete, uncancelled load. OnValidateSetpoints,
				// when set, can excuse an invalid setpoint by returning true.
				if(bReturn &&  ! m_CancelReadWrite)
				{
					for(int i=0; i<setpoints.Count; i++)
					{
						CSetpoint setpoint = setpoints[i];
						if(setpoint.CanValidate && !setpoint.IsValid)
						{
							if(setpoints.OnValidateSetpoints != null )
							{
								if( !setpoints.OnValidateSetpoints(setpoints, setpoint.ID) )
									m_InvalidSetpointCount++;
							}
							else
								m_InvalidSetpointCount++;
						}
					}
					setpoints.IsSetpointChanged=false;
				}
				// Runs even after a failed read, but not when an exception was thrown earlier.
				if(	setpoints.OnAfterLoadSetpoints != null)
					 setpoints.OnAfterLoadSetpoints(setpoints, setpoints.ID);
			}
			catch
			{
				bReturn = false;
			}
			Busy = false;
			Lock = false;
			return bReturn;
		}

		/// <summary>
		/// OnSetpointsChanged fires only when every write succeeded; OnAfterSendSetpoints fires
		/// either way unless an exception occurs.
		/// </summary>
		public override bool SaveData(CSetpoints setpoints, bool forceSave=false)
		{
            System.Windows.Forms.Application.DoEvents();
            bool bReturn;
			try
			{
				Lock = true;
				Busy = true;
				m_CancelReadWrite = false;
				if( 	setpoints.OnBeforeSendSetpoints != null)
					setpoints.OnBeforeSendSetpoints(setpoints, setpoints.ID);
				Protocol.EnableException = false;
				bReturn = WriteSetpoints(setpoints, forceSave);
				if(bReturn)
				{
					if(setpoints.OnSetpointsChanged != null )
						setpoints.OnSetpointsChanged(setpoints, null);
				}
				if(setpoints.OnAfterSendSetpoints != null )
					setpoints.OnAfterSendSetpoints(setpoints, setpoints.ID);
			}
			catch
			{
				bReturn = false;
			}
			Busy = false;
			Lock = false;
			return bReturn;
		}
		public override bool SaveData(CSetpoint setpoint)
		{
			// An unchanged setpoint sends nothing and returns true.
			bool bReturn = true;
			try
			{
				Lock = true;
				Busy = true;
				if(setpoint.IsChanged)
				{
					if(setpoint.Is32Sp)
					{
						int[] data = new int[2];
						data[0] = setpoint.Value;
						// A 32-bit setpoint is written as two registers: its own value, then its
						// Next's value as the high word.
						data[1] = setpoint.Next.Value;
						if( ! 
							WriteDataToCommunction(setpoint.Register, data, m_IgnoreWriteDataError))
                            bReturn = false;
					}
					else 
					{
						if( ! 
							WriteDataToCommunction(setpoint.Register, 
								setpoint.Value, m_IgnoreWriteDataError))
							bReturn = false;
                        else if (Written == true)
                            {
                            // StoreValue runs only on the single-register path, and only when
                            // Written shows the write went through.
                            setpoint.StoreValue();
                            Written = false;
                        }
						}
				}
			}
			catch
			{
				bReturn = false;
			}
			Busy = false;
			Lock = false;
			return bReturn;
		}

		/// <summary>
		/// Writes changed setpoints, or all of them with forceSave. A failed write makes the result
		/// false, but the remaining setpoints are still written.
		/// </summary>
		protected bool WriteSetpoints(CSetpoints setpoints, bool forceSave)
		{
			bool bReturn = true;
			m_CancelReadWrite = false;
			bool b32Bit = false;
			foreach(CSetpoint setpoint in setpoints)
			{
				if(m_CancelReadWrite) break;
				// After a 32-bit setpoint, the next element is skipped whether or not it was
				// written, because it is that setpoint's high word.
				if(b32Bit)
				{
					b32Bit = false;
					continue;
				}
				if(setpoint.Is32Sp == true) 
					b32Bit = true;
				
				if(forceSave || setpoint.IsChanged)
				{
					if(setpoint.Is32Sp)
					{
						int[] data = new int[2] {setpoint.Value, setpoint.Next.Value};
						if ( !WriteDataToCommunction(
							setpoint.Register,  
							data, m_IgnoreWriteDataError))
                        {
							bReturn = false;
							continue;
                        }
					}
					else
					{
						if(	! 
							WriteDataToCommunction(setpoint.Register,
							setpoint.Value, m_IgnoreWriteDataError))
                            {
							bReturn = false;
							continue;
						}
					}
                    if (Written == true)
                    {
                        setpoints.IsSetpointChanged = true;
                        setpoint.StoreValue();
                        Written = false;
                    }
				}
			}
			return bReturn;
		}

		public override bool LoadData(CSetpoint setpoint)
		{	
			bool bReturn = false;
			// Setpoints whose ID ends in ".H" are not read and return false; otherwise Size
			// setpoints are read along the Next chain.
			if(setpoint != null && ! setpoint.ID.EndsWith(".H")) // don't read the H setpoint.
				bReturn = LoadData(setpoint, setpoint.Size);
			return bReturn;
		}

		/// <summary>
		/// Same run grouping as the collection load, but walking Next links for up to length
		/// setpoints, with no register 0 or -1 skipping and no callbacks. A register of 0 or less
		/// makes the run read fail and ends the load.
		/// </summary>
		public override bool LoadData(CSetpoint setpoint, int length)
		{
			System.Windows.Forms.Application.DoEvents();
			bool bReturn = setpoint != null;
			try
			{
				Lock = true;
				Busy = true;
				m_CancelReadWrite = false;
				m_InvalidSetpointCount = 0;
				Protocol.EnableException = false;
				bool flag = false;
				int nCount=0;
				bool b32BitFirst = false;
				CSetpoint nextSetpoint=setpoint;
				var rawData = new  int[Protocol.GetLimitCountForRead()];
				CSetpoint itrSetpoint = setpoint;
				for(int i = 0; i < length && itrSetpoint != null; i++, itrSetpoint = itrSetpoint.Next)
				{
					b32BitFirst = false;
					if(  itrSetpoint.Next != null && itrSetpoint.Next.Size > 1)
						b32BitFirst = true;
					if(m_CancelReadWrite) break;
					flag = true;
					nCount++;
					if(i< length-1 && itrSetpoint.Next != null )// check the end of setpoins or not
					{
						if(itrSetpoint.Next.Register - itrSetpoint.Register == 1)
						{
							flag = ( nCount >= Protocol.GetLimitCountForRead() );
                            if (!flag)
                            {
                                if (b32BitFirst && nCount == (Protocol.GetLimitCountForRead() - (itrSetpoint.Next.Size - 1)))
                                    flag = true;
                            }
						}
					}
					if(flag)
					{
						bReturn = true;
						if( !ReadDataFromCommunction(nextSetpoint.Register, rawData, nCount))
						{
							bReturn = false;
							break;
						}
						if(bReturn)
						{
							var nsp = nextSetpoint;
							for(int j=0; j<nCount; j++, nsp = nsp.Next)
								nsp.LoadFromDevice(rawData[j] );
							// The next run begins just after the setpoint that closed this one.
							nextSetpoint = itrSetpoint.Next;
							nCount =0;
						}
					}
				}
				if(bReturn &&  ! m_CancelReadWrite)
				{
                    itrSetpoint = setpoint;
                    for (int i = 0; i < length && itrSetpoint != null; i++, itrSetpoint = itrSetpoint.Next)
					{
                        if (itrSetpoint.CanValidate && !itrSetpoint.IsValid)
							m_InvalidSetpointCount++;
					}
				}

			}
			catch
			{
				bReturn = false;
			}
			Busy = false;
			Lock = false;
			return bReturn;
		}

		/// <summary>
		/// A register of 0 or less returns false without contacting the device.
		/// </summary>
		private	bool ReadDataFromCommunction(int register, int[] buffer,int count, int start=0)
		{
			if( register <= 0) return false;
			if(m_IgnoreReadDataError)// ignore any exception
			{
				for(int i=0 ; i< m_MaxTry; i++)
					if(Protocol.ReadData(register, buffer, start, count)) 
						return true;
					else
						if(	!m_Protocol.IsTimeout() )
							return true;//Command Exception
			}
			else
			{
				for(int i=0 ; i< m_MaxTry; i++)
					if(Protocol.ReadData(register, buffer, start, count)) 
						return true;
				// After m_MaxTry failures, the error handler's answer becomes the result, but only
				// while the device is still marked connected.
				if(m_CommErrorHandler != null && m_connected)
					return m_CommErrorHandler.ShowReadErrorMessage(register);
			}
			return false;
		}

		private bool WriteDataToCommunction(int register, int value, bool ignoreWriteDataError)
		{
			if(ignoreWriteDataError)
			{
				// Both branches continue, so all m_MaxTry writes are sent even after a success;
				// Written reflects only the last attempt, and the method returns true regardless.
				for(int i=0 ; i<m_MaxTry; i++)
					if(Protocol.WriteData(register, value))
                    {
                        Written = true;
						continue;
                    }
					else if(!m_Protocol.IsTimeout()) 
                    {
                        Written = false; 
						continue;//Command Exception
                    }
					else
						Written = false;
                
				return true;
			}
			else
				for(int i=0 ; i< m_MaxTry; i++)
				{
					if(Protocol.WriteData(register, value)) 
                    {   
                        Written = true;
                        return  true;
					}
                    // A 20 ms pause between failed attempts.
                    Thread.Sleep(20);
                }

                	// Unlike the array overload, this does not check m_connected before calling
                	// the handler.
                	return m_CommErrorHandler == null ? false: m_CommErrorHandler.ShowWriteErrorMessage(register, value);
        }
        

		private bool WriteDataToCommunction(int register, int[] values, bool ignoreWriteDataError)
		{
			if(ignoreWriteDataError)
			{
				for(int i=0 ; i< m_MaxTry; i++)
					if(Protocol.WriteData(register, values, values.Length))
                    {
                        Written = true;
                        continue;
                    }
					else if(!m_Protocol.IsTimeout()) 
                    {
                        Written = false;
                        continue;//Command Exception
                    }
					else
                        Written = false;

                return true;
            }
			else
				for(int i=0 ; i< m_MaxTry; i++)
				{
					if(Protocol.WriteData(register, values, values.Length)) 
                    {   
                        Written = true;
                        return true;
                    }
					Thread.Sleep(20);
				}
			
            // The handler is told only the first value of the block.
            return (m_CommErrorHandler != null && m_connected) ? m_CommErrorHandler.ShowWriteErrorMessage(register, values[0]) : false;
        }

}

}
