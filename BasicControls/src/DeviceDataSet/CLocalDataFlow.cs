/*
 * Serves setpoint data from a local file instead of a device: IsLocalMode is true, and the
 * connection name is the file name or "New File". Setpoint-level loads reset values, skipping IDs
 * that end in ".H", and saves store changed values through the setpoint objects. Register-level
 * calls only show a debug error and return 0 or false.
 */
using System;
using Setpoint;

namespace DeviceDataSet
{
	public class CLocalDataFlow : CDataFlow
	{
		/// <summary>
		/// A null value means no file has been chosen yet; ConnectionName then reports "New File".
		/// </summary>
		protected string m_LocalFileName;
		public override bool IsLocalMode
		{
			get
			{
				return true;
			}
		}

		public string LocalFileName
		{
			get
			{
				return m_LocalFileName;
			}

			set
			{
				m_LocalFileName = value;
			}
		}

		public override string ConnectionName
		{
			get
			{
				string name;
				if(m_LocalFileName != null)
				{
					name = m_LocalFileName;
				}
				else
				{
					name = "New File";
				}

				return name;
			}
		}

		#region IDataService Members

		/// <summary>
		/// The before-load callback runs, then every setpoint not ending in ".H" is reset, the
		/// change flag is cleared, and the after-load callback runs. The method returns true even
		/// when an exception is caught.
		/// </summary>
		public override bool LoadData(CSetpoints setpoints)
		{
			m_InvalidSetpointCount = 0;

            try
            {
                if (setpoints.OnBeforeLoadSetpoints != null)
                {
                    setpoints.OnBeforeLoadSetpoints(setpoints, setpoints.ID);
                }

                foreach (CSetpoint setpoint in setpoints)
                {
                    // Setpoints with IDs ending in ".H" keep their current values.
                    if (!setpoint.ID.EndsWith(".H"))
                        setpoint.ResetValue(false);
                }

                setpoints.IsSetpointChanged = false;

                if (setpoints.OnAfterLoadSetpoints != null)
                {
                    setpoints.OnAfterLoadSetpoints(setpoints, setpoints.ID);
                }
            }
            catch
            {
                Console.WriteLine("LoadData error");
            }

			return true;
		}

		/// <summary>
		/// Walks the linked list through Next for at most length nodes and stops early at null; for
		/// example, length 3 from A touches A, A.Next and A.Next.Next. Returns true only if sp was
		/// non-null at the start.
		/// </summary>
		public override bool LoadData(CSetpoint sp, int length)
		{
			bool bRtn = sp != null;
            Lock = true;
			for(int i = 0; i < length && sp != null; ++i, sp = sp.Next)
			{
				if (!sp.ID.EndsWith(".H"))
					sp.ResetValue(false);
			}

			Lock = false;
			return bRtn;
		}

		//should not be called in local mode				
		public override bool LoadData(CSetpoint setpoint)
		{
			// Returns false for a null setpoint or one ending in ".H"; otherwise it resets
			// setpoint.Size nodes starting at this one.
			bool bRtn = false;

			if(setpoint != null)
			{
				if (!setpoint.ID.EndsWith(".H"))
					bRtn = LoadData(setpoint, setpoint.Size);
			}

			return bRtn;
		}

		//should not be called in local mode
		public override int LoadData(int register)
		{
			Utility.CMessages.ShowDebugErrorMessage("Function LoadData(int register) should no be used for LOCAL mode");
			return 0;
		}

		public override bool LoadData(int register, int[] data)
		{
			Utility.CMessages.ShowDebugErrorMessage("Function LoadData(int register, int[] data) should no be used for LOCAL mode");
			return false;
		}

		//should not be called in local mode
		public override bool LoadData(int register, int[] data, int start, int length)
		{
			Utility.CMessages.ShowDebugErrorMessage("Function LoadData(int register, int[] data, int start, int length) should no be used for LOCAL mode");
			return false;
		}

		//should not be called in local mode
		public override int LoadData32(int register)
		{
			Utility.CMessages.ShowDebugErrorMessage("Function LoadData32(int register) should no be used for LOCAL mode");
			return 0;
		}

		/// <summary>
		/// With forceSave, every setpoint is stored; otherwise only those with IsChanged set are
		/// stored. If any were stored, the change flag is set and OnSetpointsChanged fires once.
		/// The method always returns true.
		/// </summary>
		public override bool SaveData(CSetpoints setpoints, bool forceSave = false)
		{
			bool isSetpointChanged = false;
			bool bRtn = true;

			try
			{
				if (setpoints != null)
				{
					foreach (CSetpoint setpoint in setpoints)
					{
						if (forceSave)
						{
							setpoint.StoreValue();
							isSetpointChanged = true;
						}
						else if (setpoint.IsChanged)
						{
							setpoint.StoreValue();
							isSetpointChanged = true;
						}
					}

					if (isSetpointChanged)
					{
						setpoints.IsSetpointChanged = true;

						if (setpoints.OnSetpointsChanged != null)
						{
							setpoints.OnSetpointsChanged(setpoints, null);
						}
					}
				}

			}
			catch
			{
				Utility.CMessages.ShowDebugErrorMessage("Error save setpoints.");
			}

			return bRtn;
		}

		/// <summary>
		/// Stores the value only when IsChanged is set. Any exception, including one from a null
		/// setpoint, shows a debug message, and the method still returns true.
		/// </summary>
		public override bool SaveData(CSetpoint setpoint)
		{
			try
			{
				if (setpoint.IsChanged)
				{
					setpoint.StoreValue();
				}
			}
			catch
			{
				Utility.CMessages.ShowDebugErrorMessage("Error save setpoint!");
			}

			return true;
		}

		//should not be called in local mode				
		public override bool SaveData(int register, int[] data)
		{
			Utility.CMessages.ShowDebugErrorMessage("Function SaveData(int register, int[] data) should no be used for LOCAL mode");
			return false;
		}

		//should not be called in local mode
		public override bool SaveData(int register, int data)
		{
			Utility.CMessages.ShowDebugErrorMessage("Function SaveData(int register, int data) should no be used for LOCAL mode");
			return false;
		}

		//should not be called in local mode
		public override bool SaveData32(int register, int data)
		{
			Utility.CMessages.ShowDebugErrorMessage("Function SaveData32(int register, int data) should no be used for LOCAL mode");
			return false;
		}

		#endregion
	}
}
