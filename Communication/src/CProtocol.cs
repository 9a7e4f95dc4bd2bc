/*
 * Sits between callers and a CConnection, passing the result of each Read and Write through
 * CheckError. CheckError remembers whether the link last worked and raises events when that state
 * changes. If error checking is on, a failure raises OnCommunicationError with GetLastError unless
 * IsTimeout reports a timeout. With EnableException set, the send and receive methods throw
 * instead of returning false. The address, extended mode and the log file all go straight to
 * Module1 calls against the native protocol, each followed by GC.KeepAlive.
 */
namespace Communication
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class CProtocol : IDisposable
    {
        /// <summary>
        /// Backing delegate lists; the add and remove accessors are Synchronized, so concurrent
        /// subscribers are serialized on this instance.
        /// </summary>
        private EventHandler OnCommunicationTimeoutStatusChangedEvent;
        private EventHandler OnCommunicationErrorEvent;
        protected unsafe _Communication._CProtocol* m_pProtocol;
        protected CConnection m_pConnection;
        protected CFileTransfer m_pFileTransfer;
        protected bool m_bEnableException;
        /// <summary>
        /// True when the last checked communication succeeded; starting it true means the first
        /// success raises no event.
        /// </summary>
        protected bool m_bLastCommResult;
        /// <summary>
        /// When false, CheckError returns failures as false without raising any event.
        /// </summary>
        protected bool m_bChecErrorEnabled;
        /// <summary>
        /// Only stored and returned through FileBlockSize in this file.
        /// </summary>
        protected int m_FileBlockSize;

        public event EventHandler OnCommunicationTimeoutStatusChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.OnCommunicationTimeoutStatusChangedEvent = (EventHandler) Delegate.Combine(this.OnCommunicationTimeoutStatusChangedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.OnCommunicationTimeoutStatusChangedEvent = (EventHandler) Delegate.Remove(this.OnCommunicationTimeoutStatusChangedEvent, value);
            }
        }

        [SpecialName]
        protected void raise_OnCommunicationTimeoutStatusChanged(object value0, EventArgs value1)
        {
            EventHandler handler;
            // Copying to a local before the null test keeps a concurrent remove from nulling the
            // field between the check and the call.
            handler = this.OnCommunicationTimeoutStatusChangedEvent;
            if ((handler != null))
            {
                handler(value0, value1);
            }
        }

        public event EventHandler OnCommunicationError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.OnCommunicationErrorEvent = (EventHandler) Delegate.Combine(this.OnCommunicationErrorEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.OnCommunicationErrorEvent = (EventHandler) Delegate.Remove(this.OnCommunicationErrorEvent, value);
            }
        }

        [SpecialName]
        protected void raise_OnCommunicationError(object value0, EventArgs value1)
        {
            EventHandler handler;
            handler = this.OnCommunicationErrorEvent;
            if ((handler != null))
            {
                handler(value0, value1);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected bool CheckError([MarshalAs(UnmanagedType.U1)] bool bCommResult)
        {
            bool isError;
            bool result;
            if (bCommResult)
            {
                if (!this.m_bLastCommResult)
                {
                    this.m_bLastCommResult = true;
                    // The boxed bool travels as the sender argument, and the event args are null.
                    this.raise_OnCommunicationTimeoutStatusChanged(true, null);
                }
                result = true;
            }
            else if (!this.m_bChecErrorEnabled)
            {
                result = bCommResult;
            }
            else
            {
                isError = !this.IsTimeout();
                if (isError)
                {
                    // The GetLastError value is passed as the sender, so handlers must cast it.
                    this.raise_OnCommunicationError(this.GetLastError(), null);
                }
                else if ((this.m_bLastCommResult != isError))
                {
                    this.m_bLastCommResult = isError;
                    this.raise_OnCommunicationTimeoutStatusChanged(isError, null);
                }
                result = false;
            }
            return result;
        }

        public CProtocol()
        {
            // Error checking is on by default and exceptions are off, so failures return false and
            // raise events.
            this.m_bChecErrorEnabled = true;
            this.m_bEnableException = false;
            this.m_bLastCommResult = true;
            this.AllocateNative();
        }

        private void DisposeManaged()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeManaged();
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OpenLogFile(string logFileName)
        {
            bool result;
            bool isOpened;
            // Makes a null-terminated ANSI copy of the name in unmanaged memory, so the native
            // open can take a char pointer.
            IntPtr fileNamePtr = Marshal.StringToHGlobalAnsi(logFileName);
            // The log object is embedded at byte offset 56 inside the native protocol, so its
            // address is computed from m_pProtocol rather than stored.
            Module1.CCommFileLog_Open(((CCommFileLog*) (((byte*) m_pProtocol) + 56)), ((sbyte*) fileNamePtr.ToPointer()));
            // The result comes from IsOpened after the attempt, not from the return value of Open.
            isOpened = Module1.CCommFileLog_IsOpened(((CCommFileLog*) (((byte*) m_pProtocol) + 56)));
            // Keeps this wrapper reachable until the native calls that use memory reached through
            // m_pProtocol have finished.
            GC.KeepAlive(this);
            result = isOpened;
            return result;
        }

        public unsafe void CloseLogFile()
        {
            Module1.CCommFileLog_Close(((CCommFileLog*) (((byte*) m_pProtocol) + 56)));
            GC.KeepAlive(this);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool EnableException
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result;
                result = this.m_bEnableException;
                return result;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_bEnableException = value;
            }
        }

        public int FileBlockSize
        {
            get
            {
                int result;
                result = this.m_FileBlockSize;
                return result;
            }
            set
            {
                this.m_FileBlockSize = value;
            }
        }

        /// <summary>
        /// Queried from the native protocol on every read.
        /// </summary>
        public unsafe bool ExtendedCommandMode
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool result;
                bool isExtended;
                isExtended = Module1.CProtocol_IsExtendedCommandMode(this.m_pProtocol);
                GC.KeepAlive(this);
                result = isExtended;
                return result;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // No managed copy is kept, so the getter always reads back the native state.
                Module1.CProtocol_SetExtendedCommandMode(this.m_pProtocol, value);
                GC.KeepAlive(this);
            }
        }

        public CConnection Connection
        {
            get
            {
                CConnection connection;
                connection = this.m_pConnection;
                return connection;
            }
        }

        /// <summary>
        /// Turning this off silences events, but in exception mode a failed call still throws
        /// because CheckError still returns false.
        /// </summary>
        public void EnableCheckError([MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            this.m_bChecErrorEnabled = enabled;
        }

        public virtual unsafe void* _GetProtocol()
        {
            void* protocol = this.m_pProtocol;
            return protocol;
        }

        public virtual unsafe void SetAddress(int address)
        {
            // Stored natively; GetAddress reads it back from the same native protocol.
            Module1.CProtocol_SetAddress(this.m_pProtocol, address);
            GC.KeepAlive(this);
        }

        public virtual unsafe int GetAddress()
        {
            int address;
            address = Module1.CProtocol_GetAddress(this.m_pProtocol);
            GC.KeepAlive(this);
            return address;
        }

        public virtual string Name
        {
            get
            {
                string name = "";
                return name;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ReceiveFromCommunication(byte[] buffer, int length)
        {
            bool result;
            if (!this.m_bEnableException)
            {
                result = this.CheckError(this.m_pConnection.Read(buffer, length));
            }
            else if (this.CheckError(this.m_pConnection.Read(buffer, length)))
            {
                result = true;
            }
            else
            {
                throw new Exception();
            }
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SendToConnection(byte[] buffer, int length)
        {
            bool result;
            if (!this.m_bEnableException)
            {
                result = this.CheckError(this.m_pConnection.Write(buffer, length));
            }
            else if (this.CheckError(this.m_pConnection.Write(buffer, length)))
            {
                result = true;
            }
            else
            {
                throw new Exception();
            }
            return result;
        }
    }
}
