/*
 * Creates a native USB control I/O object for a port name, lets the caller run its Initialize
 * step, and deletes the object on Dispose. Initialize must be called before Dispose, because
 * ReleaseNative sets the pointer to null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DeviceIOWrapper
{
    public class USBControlRequest : IDisposable
    {
        private unsafe USBControlIO* m_pUSBControlIO;

        public unsafe USBControlRequest(string portName)
        {
            this.m_pUSBControlIO = Module1.NewUsbControlIO(portName);
        }

        private unsafe void ReleaseNative()
        {
            USBControlIO* ptr = m_pUSBControlIO;
            if (ptr != null)
            {
                Module1.DeleteUsbControlIO(ptr, 1u);
                m_pUSBControlIO = null;
            }

        }

        /// <summary>
        /// Initialize the control request
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Initialize()
        {
            // The result comes straight from the native Initialize and is marshalled as a one-byte
            // boolean.
            return USBControlIO.Initialize(this.m_pUSBControlIO);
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
