/*
 * Opens a USB port either through control endpoint 0 or through a bulk interface. The constructor
 * creates only one of the two native objects and leaves the other pointer null. ReleaseNative
 * checks each pointer, so Dispose frees whichever object exists and repeated calls do nothing.
 */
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

        /// <summary>
        /// A request on a USB port: through the control endpoint (EP0), or through bulk transfers
        /// on the given bulk interface.
        /// </summary>
        public unsafe USBRequest(string portName, CommunicationType communicationType, BULK_USB_INTERFACE bulkInterface)
        {
            this.m_strPortName = portName;
            if (communicationType == CommunicationType.CommunicationType_EP0)
            {
                this.m_pUSBControlIO = Module1.NewUsbControlIO(portName);
            }
            else
            {
                // Bulk mode doesn't pass the port name to native code, but the name is still
                // stored for GetPortName.
                this.m_pBulkUSB = Module1.NewBulkUSBComm(bulkInterface);
            }
        }

        private unsafe void ReleaseNative()
        {
            if (m_pUSBControlIO != null)
            {
                USBControlIO* ptr = m_pUSBControlIO;
                if (ptr != null)
                {
                    Module1.DeleteUsbControlIO(ptr, 1u);
                }
                // The pointer is cleared after deletion, so a later Dispose won't delete the
                // object again.
                m_pUSBControlIO = null;
            }
            if (this.m_pBulkUSB != null)
            {
                Module1.@delete(this.m_pBulkUSB);
                this.m_pBulkUSB = null;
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
