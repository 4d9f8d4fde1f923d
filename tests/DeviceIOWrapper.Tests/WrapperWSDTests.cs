/*
 * Tests WrapperWSD's lookups against data that SpoolerFixture sets up once for the whole class.
 * The fixture writes a tab-separated file, named by DEVICEIO_SPOOLER_FILE, listing two printers on
 * server printsrv with their ports and the ports' xcv data. It also creates HKLM keys holding each
 * device's LocationInformation. The tests expect a printer name to lead to a port, a port to a
 * device id, and the id to the host of the registry location. Any failure along that path gives an
 * empty string.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

// A print server "printsrv" in the spooler stand-in's file, and the UMB registry keys of its
// WSD devices, as the spooler and the WSD port monitor would leave them.
public class SpoolerFixture : IDisposable
{
    /// <summary>
    /// Relative to HKLM; each device's location is written under UmbRoot, then the device id, then
    /// \UMB\device-1.
    /// </summary>
    public const string UmbRoot = @"System\CurrentControlSet\Enum\";
    /// <summary>
    /// A fresh GUID for each fixture keeps its registry keys apart from any keys left by other
    /// runs.
    /// </summary>
    public readonly string DeviceId = "urn:uuid:" + Guid.NewGuid();
    public readonly string BadDeviceId = "urn:uuid:" + Guid.NewGuid();
    private readonly string file = Path.GetTempFileName();

    public SpoolerFixture()
    {
        // Printer rows map a server and printer name to a port; xcv rows map a server, port and
        // data name to a value. The header line starts with #.
        File.WriteAllText(file, string.Join("\n",
            "# kind\tserver\tname\tport or data name\tvalue",
            "printer\tprintsrv\tOffice Printer\tWSD-1",
            "printer\tprintsrv\tLobby Printer\tWSD-2",
            "xcv\tprintsrv\tWSD-1\tDeviceID\t" + DeviceId,
            "xcv\tprintsrv\tWSD-1\tPnPXID\tpnpx-1",
            "xcv\tprintsrv\tWSD-2\tDeviceID\t" + BadDeviceId,
            "xcv\tprintsrv\tWSD-2\tPnPXID\tpnpx-2", ""));
        Environment.SetEnvironmentVariable("DEVICEIO_SPOOLER_FILE", file);
        WriteLocation(DeviceId, "http://127.0.0.1:5357/device-1/");
        // The second device's location is not a URI, so every lookup that reaches it has to yield
        // an empty address.
        WriteLocation(BadDeviceId, "not a uri");
    }

    private static void WriteLocation(string deviceId, string location)
    {
        // Writing under HKLM needs write access to that hive.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(UmbRoot + deviceId + @"\UMB\device-1"))
        {
            key.SetValue("LocationInformation", location);
        }
    }

    public void Dispose()
    {
        // Passing false keeps Dispose from throwing if a key is already gone.
        Registry.LocalMachine.DeleteSubKeyTree(UmbRoot + DeviceId, false);
        Registry.LocalMachine.DeleteSubKeyTree(UmbRoot + BadDeviceId, false);
        File.Delete(file);
    }
}

public class WrapperWSDTests : IClassFixture<SpoolerFixture>
{
    private readonly SpoolerFixture spooler;

    public WrapperWSDTests(SpoolerFixture spooler)
    {
        this.spooler = spooler;
    }

    [Fact]
    public void GetPortNameGivesThePortOfThePrinter()
    {
        Assert.Equal("WSD-1", WrapperWSD.GetPortName("printsrv", "Office Printer"));
        // The lookup must accept the server with a leading \\ and the printer name in a different
        // case.
        Assert.Equal("WSD-2", WrapperWSD.GetPortName(@"\\printsrv", "lobby printer"));
    }

    [Fact]
    public void GetPortNameOfAnUnknownPrinterIsEmpty()
    {
        Assert.Equal("", WrapperWSD.GetPortName("printsrv", "No Such Printer"));
        // A known printer on an unlisted server is treated as unknown.
        Assert.Equal("", WrapperWSD.GetPortName("othersrv", "Office Printer"));
    }

    [Fact]
    public void GetDeviceAddressByPortNameAndByPrinterName()
    {
        Assert.Equal("127.0.0.1", WrapperWSD.GetDeviceAddress("printsrv", "WSD-1", DeviceIDType.DEVICEID_IS_PORTNAME));
        Assert.Equal("127.0.0.1", WrapperWSD.GetDeviceAddress("printsrv", "Office Printer", DeviceIDType.DEVICEID_IS_PRINTERNAME));
    }

    [Fact]
    public void GetDeviceAddressFailsToEmpty()
    {
        Assert.Equal("", WrapperWSD.GetDeviceAddress("printsrv", "WSD-9", DeviceIDType.DEVICEID_IS_PORTNAME));
        Assert.Equal("", WrapperWSD.GetDeviceAddress("printsrv", "No Such Printer", DeviceIDType.DEVICEID_IS_PRINTERNAME));
        // Lobby Printer resolves to port WSD-2 and on to the device whose location is not a URI,
        // so the address comes back empty.
        Assert.Equal("", WrapperWSD.GetDeviceAddress("printsrv", "Lobby Printer", DeviceIDType.DEVICEID_IS_PRINTERNAME));
    }

    [Fact]
    public void GetAddressFromRegistryGivesTheHostOfTheLocation()
    {
        // Only the host of the location URL is given, without scheme, port or path.
        Assert.Equal("127.0.0.1", WrapperWSD.GetAddressFromRegistry(spooler.DeviceId, "pnpx-1"));
        Assert.Equal("", WrapperWSD.GetAddressFromRegistry(spooler.BadDeviceId, "pnpx-2"));
        Assert.Equal("", WrapperWSD.GetAddressFromRegistry("urn:uuid:unknown", "pnpx-3"));
    }

    [Fact]
    public void GetXcvDataGivesTheValueAndItsStatus()
    {
        string value = null;
        // A status of 0 marks success, and the value is filled from the xcv row.
        Assert.Equal(0u, WrapperWSD.GetXcvData("printsrv", "WSD-1", "DeviceID", ref value));
        Assert.Equal(spooler.DeviceId, value);
    }

    [Fact]
    public void GetXcvDataFailsOnAnUnknownPortOrDataName()
    {
        string value = "old";
        // An unknown port and an unknown data name each give their own nonzero status. Both reset
        // value from "old" to an empty string.
        Assert.Equal(1801u, WrapperWSD.GetXcvData("printsrv", "WSD-9", "DeviceID", ref value));
        Assert.Equal("", value);
        Assert.Equal(87u, WrapperWSD.GetXcvData("printsrv", "WSD-1", "ServiceID", ref value));
        Assert.Equal("", value);
    }
}
