/*
 * Runs each public DeviceIOWrapper entry point once, with command-line values or defaults, and
 * prints what comes back. It first points two environment variables at files next to the
 * executable, unless the caller already set them. The device ID from GetXcvData names a registry
 * key under the local machine, where the location is written. The address lookups then run, and
 * the key is deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DeviceIOWrapper;
using Microsoft.Win32;

/// <summary>
/// Calls the public classes of DeviceIOWrapper once each and prints what came back, against the stand-ins in
/// stubs/: the print spooler answers from spooler.txt and the USB SDK from usb-ports.txt, both
/// beside this program unless DEVICEIO_SPOOLER_FILE or DEVICEIO_USB_PORTS name other files.
/// Usage: DeviceIOWrapper.Example.exe [server] [printer] [port] [usb port] [device location]
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        // Each missing positional argument falls back to its default, so passing only one argument
        // overrides just the server.
        string server = args.Length > 0 ? args[0] : "printsrv";
        string printer = args.Length > 1 ? args[1] : "Office Printer";
        string port = args.Length > 2 ? args[2] : "WSD-1";
        string usbPort = args.Length > 3 ? args[3] : "USB001";
        string location = args.Length > 4 ? args[4] : "http://127.0.0.1:5357/wsd/";
        UseFileBeside("DEVICEIO_SPOOLER_FILE", "spooler.txt");
        UseFileBeside("DEVICEIO_USB_PORTS", "usb-ports.txt");

        Console.WriteLine("GetPortName({0}, {1}): {2}", server, printer, WrapperWSD.GetPortName(server, printer));
        // Both IDs start empty, so if GetXcvData leaves deviceId unchanged, the later Length
        // checks skip the registry write and delete. Only the DeviceID status is printed.
        string deviceId = "", pnpxId = "";
        uint status = WrapperWSD.GetXcvData(server, port, "DeviceID", ref deviceId);
        WrapperWSD.GetXcvData(server, port, "PnPXID", ref pnpxId);
        Console.WriteLine("GetXcvData({0}, {1}, DeviceID): status {2}, value {3}", server, port, status, deviceId);

        // The WSD port monitor records the device's location under its UMB key; write it as it would.
        string umbKey = @"System\CurrentControlSet\Enum\" + deviceId + @"\UMB";
        // Without this guard, an empty ID would build the key directly under Enum\UMB.
        if (deviceId.Length > 0)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(umbKey + @"\0000"))
            {
                key.SetValue("LocationInformation", location);
            }
        }
        Console.WriteLine("GetAddressFromRegistry: {0}", WrapperWSD.GetAddressFromRegistry(deviceId, pnpxId));
        Console.WriteLine("GetDeviceAddress by port name {0}: {1}", port, WrapperWSD.GetDeviceAddress(server, port, DeviceIDType.DEVICEID_IS_PORTNAME));
        Console.WriteLine("GetDeviceAddress by printer name {0}: {1}", printer, WrapperWSD.GetDeviceAddress(server, printer, DeviceIDType.DEVICEID_IS_PRINTERNAME));
        if (deviceId.Length > 0)
        {
            // Removing the device's whole subtree means the written location exists only during
            // the three lookups above.
            Registry.LocalMachine.DeleteSubKeyTree(@"System\CurrentControlSet\Enum\" + deviceId);
        }

        using (SNMPRequest snmp = new SNMPRequest())
        {
            snmp.SetTimeout(3000);
            snmp.SetRetries(2);
            Console.WriteLine("SNMPRequest (timeout 3000, retries 2): response status {0}", snmp.GetResponseStatus());
        }
        using (USBRequest usb = new USBRequest(usbPort, CommunicationType.CommunicationType_EP0, BULK_USB_INTERFACE.QUAVILOR_FRAMEWORK))
        using (USBControlRequest control = new USBControlRequest(usbPort))
        {
            Console.WriteLine("USBRequest port name: {0}", usb.GetPortName());
            Console.WriteLine("USBControlRequest({0}).Initialize(): {1}", usbPort, control.Initialize());
        }

        SNMPOIDValueCLR value = new SNMPOIDValueCLR("1.3.6.1.2.1.1.5.0", printer);
        Console.WriteLine("SNMPOIDValueCLR {0}: {1} \"{2}\"", value.getName(), value.getType(), value.getStrVal());
        // Each setter is followed by getType, so the printout shows the type reported after the
        // change.
        value.setIntVal(42);
        Console.WriteLine("  setIntVal: {0} {1}", value.getType(), value.getIntVal());
        value.setByteVal(new List<byte> { 0x01, 0x02 });
        Console.WriteLine("  setByteVal: {0} {1}", value.getType(), BitConverter.ToString(value.getByteVal().ToArray()));
        return 0;
    }

    private static void UseFileBeside(string variable, string name)
    {
        // An unset or empty variable is treated the same way, and either one gets the default
        // path.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(variable)))
        {
            // BaseDirectory is the executable's folder, so the default file is found regardless of
            // the current directory.
            Environment.SetEnvironmentVariable(variable, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name));
        }
    }
}
