/*
 * Holds a pointer to a native file-transfer object and exposes it raw through _GetFileTransfer;
 * disposal does nothing beyond suppressing finalization.
 */
namespace Communication
{
    using System;
    using System.Runtime.InteropServices;

    public class CFileTransfer : IDisposable
    {
        /// <summary>
        /// The constructor never assigns this, so it stays null unless a derived class sets it.
        /// </summary>
        protected unsafe _Communication._CFileTransfer* m_pFileTransfer;

        public CFileTransfer()
        {
        }

        public virtual unsafe void* _GetFileTransfer()
        {
            void* fileTransfer = this.m_pFileTransfer;
            return fileTransfer;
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

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
