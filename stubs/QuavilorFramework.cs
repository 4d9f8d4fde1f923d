// Stand-in for the maker's native SDK (QuavilorFramework: Common, SNMPSDK, USBSDK, DiscoverySDK),
// which is not to be had here. Module1 uses these types only as pointer targets and reads them
// by offset, so they are empty.
namespace QuavilorFramework
{
    internal struct ObjectRef { }
    internal struct SSPCountedBase { }
    internal struct SharedRef { }
}

namespace QuavilorFramework.Common
{
    internal struct ByteBuffer { }
    internal struct ISDeviceInfo { }
    internal struct ISDevicePort { }
    internal struct ISIdDeviceInfo { }
    internal struct SRefCounted { }
}

namespace QuavilorFramework.Common.Net
{
    internal struct SNetDeviceInfo { }
}

namespace QuavilorFramework.Common.USB
{
    internal struct SUSBDeviceInfo
    {
        internal enum PortType { }
        internal enum IOType { }
    }
}

namespace QuavilorFramework.DiscoverySDK
{
    internal struct SUSBDiscovery { }
    internal struct SWhatDiscover { }
}

namespace QuavilorFramework.SNMPSDK
{
    internal struct SSNMPHost { }
    internal struct SSNMPOidDesc { internal enum OidValueType { } }
    internal struct SSNMPOidValue { }
}

namespace QuavilorFramework.SNMPSDK2
{
    internal struct SSNMPVarBindList { }
    internal struct SnmpPdu { }
}

namespace QuavilorFramework.USBSDK
{
    internal struct SUSBDeviceDescriptor { }
    internal struct SUSBDeviceInfo { }
    internal struct SUSBEndpointDescriptor { }
    internal struct SUSBInterfaceDescriptor { }
}
