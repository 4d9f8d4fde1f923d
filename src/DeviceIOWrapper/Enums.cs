/*
 * Enumerations for the device I/O wrapper: the kind of value an SNMP OID holds, bulk versus
 * endpoint-0 USB communication, whether a device ID is a printer name or a port name, which bulk
 * USB interface to open, and USB result codes.
 */
namespace DeviceIOWrapper
{
    public enum OIDValueTypeCLR
    {
        STRING = 0,
        BYTE_BUF = 1,
        INTEGER = 2
    }
}

public enum CommunicationType
{
	CommunicationType_Bulk = 0,
	CommunicationType_EP0
}

public enum DeviceIDType
{
	DEVICEID_IS_PRINTERNAME = 0,
	DEVICEID_IS_PORTNAME = 1
}

public enum BULK_USB_INTERFACE
{
    QUAVILOR_FRAMEWORK         =     0,
    DEVICE_MONITOR            =     1,
}

public enum USBErrorCode
{
    USBErrorCode_OK                                  =     0,
    USBErrorCode_FAIL                                =     1,
    USBErrorCode_NO_DEVICE_FOUND                     =     2,
    USBErrorCode_INSUFFICIENT_BUFFER                 =     3,
}
