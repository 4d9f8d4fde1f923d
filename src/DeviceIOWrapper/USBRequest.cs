using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DeviceIOWrapper
{
    public class USBRequest : IDisposable
    {
        private unsafe IBulkUSBComm* m_pBulkUSB;

        private unsafe USBControlIO* m_pUSBControlIO;

        private string m_strPortName;

        private unsafe void ReleaseNative()
        {
            if (m_pUSBControlIO != null)
            {
                USBControlIO* ptr = m_pUSBControlIO;
                if (ptr != null)
                {
                    Module1.DeleteUSBControlIO(ptr, 1u);
                }
            }
            if (this.m_pBulkUSB != null)
            {
                Module1.@delete(this.m_pBulkUSB);
            }

        }

        /// <summary>
        /// Returns the port name of device
        /// </summary>
        public string GetPortName()
        {
            return this.m_strPortName;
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
