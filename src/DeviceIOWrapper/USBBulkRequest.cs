using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DeviceIOWrapper
{
    public class USBBulkRequest : IDisposable
    {
        private unsafe IBulkUSBComm* m_pBulkUSB;

        private unsafe void ReleaseNative()
        {
            Module1.@delete(this.m_pBulkUSB);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
