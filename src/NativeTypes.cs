using System.Runtime.InteropServices;

// The library's own native types. Module1 reads and writes them by offset (32-bit layouts).
internal struct DeviceInfo { }

// Timeout at 56, retries at 60, response status at 64.
[StructLayout(LayoutKind.Sequential, Size = 68)]
internal struct SNMPWrapper { }

// The wide port name at 0, the timeout at 60.
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal unsafe struct USBControlIO
{
    // Opens the control channel of the device on the port through the USB SDK.
    internal static bool Initialize(USBControlIO* a)
    {
        return QuavilorFramework.USBSDK.USBPort.Open(new string(*(char**)a)) == USBErrorCode.USBErrorCode_OK;
    }
}

// The BULK_USB_INTERFACE at 0.
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IBulkUSBComm { }
internal struct WrapperUSB { }
internal struct PortNameHelper { }
internal struct NativeHandle { }

internal struct NativeBuffers
{
    [StructLayout(LayoutKind.Sequential, Size = 1024)]
    internal struct WideBuffer512 { }

    [StructLayout(LayoutKind.Sequential, Size = 512)]
    internal struct WideBuffer256 { }
}

// The module start-up support that the native half compiled into.
namespace CrtImplementationDetails
{
    internal struct LanguageSupport { }
    internal class ThisModule { }
    internal static class Progress { internal enum State { Unprimed } }
}
