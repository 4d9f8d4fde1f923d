// Stand-in for the maker's USB SDK and the device behind it, which are not on these machines.
// It does the one thing USBControlIO.Initialize needs: opening a port, which succeeds when the
// port is attached, that is, named on a line of the plain text file that the environment
// variable DEVICEIO_USB_PORTS names.
using System;
using System.IO;

namespace QuavilorFramework.USBSDK
{
    internal static class USBPort
    {
        internal static USBErrorCode Open(string portName)
        {
            string path = Environment.GetEnvironmentVariable("DEVICEIO_USB_PORTS");
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.Trim() == portName)
                    {
                        return USBErrorCode.USBErrorCode_OK;
                    }
                }
            }
            return USBErrorCode.USBErrorCode_NO_DEVICE_FOUND;
        }
    }
}
