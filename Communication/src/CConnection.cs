/*
 * Wraps a raw pointer to a native connection object so managed code can hold and pass it around.
 * The constructor sets up the native side through AllocateNative, and _GetConnection hands the
 * pointer out unchanged. Dispose(true) reaches DeleteDisconnectedEvent, which zeroes a field
 * inside that native object. Reopen always reports true and Name is empty; both are virtual
 * defaults that overrides can replace.
 */
namespace Communication
{
    using System;
    using System.Runtime.InteropServices;

    public partial class CConnection : IDisposable
    {
        /// <summary>
        /// Native object shared by _GetConnection and DeleteDisconnectedEvent; it must be non-null
        /// and live before either runs.
        /// </summary>
        protected unsafe _Communication._CConnection* m_pConnection;
        /// <summary>
        /// Only stored and returned by EnableException here; nothing in this file reads it
        /// otherwise.
        /// </summary>
        protected bool m_bEnableException;

        public CConnection()
        {
            this.AllocateNative();
        }

        /// <summary>
        /// Writes a 4-byte zero straight into the native object at byte offset 8, so m_pConnection
        /// must be valid at this point.
        /// </summary>
        public unsafe void DeleteDisconnectedEvent()
        {
            *((int*) (((byte*) m_pConnection) + 8)) = 0;
        }

        private void DisposeManaged()
        {
            this.DeleteDisconnectedEvent();
        }

        /// <summary>
        /// Only the disposing path does any work; a false argument leaves the native object
        /// untouched.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeManaged();
            }
        }

        public virtual unsafe void* _GetConnection()
        {
            void* connection = this.m_pConnection;
            return connection;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Reopen()
        {
            bool result = true;
            return result;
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
                bool result = this.m_bEnableException;
                return result;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.m_bEnableException = value;
            }
        }

        public virtual string Name
        {
            get
            {
                string name = "";
                return name;
            }
        }
    }
}
