/*
 * Wraps one native bulk USB communication object, created by Module1 for the chosen interface, and
 * deletes it when Dispose runs with disposing true. No finalizer is declared, so the object is
 * released only through Dispose.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DeviceIOWrapper
{
    public class USBBulkRequest : IDisposable
    {
        private unsafe IBulkUSBComm* m_pBulkUSB;

        public unsafe USBBulkRequest(BULK_USB_INTERFACE bulkInterface)
        {
            this.m_pBulkUSB = Module1.NewBulkUSBComm(bulkInterface);
        }

        private unsafe void ReleaseNative()
        {
            Module1.@delete(this.m_pBulkUSB);
            this.m_pBulkUSB = null;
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
