using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// The half of WrapperWSD that asks the Windows print spooler (winspool.drv).
/// </summary>
public partial class WrapperWSD
{
    [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
    private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

    [DllImport("winspool.drv", EntryPoint = "GetPrinterW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
    private static extern bool GetPrinter(IntPtr hPrinter, int Level, IntPtr pPrinter, int cbBuf, out int pcbNeeded);

    [DllImport("winspool.drv", EntryPoint = "XcvDataW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
    private static extern bool XcvData(IntPtr hXcv, string pszDataName, IntPtr pInputData, int cbInputData, IntPtr pOutputData, int cbOutputData, out int pcbOutputNeeded, out uint pdwStatus);

    [DllImport("winspool.drv", ExactSpelling = true, SetLastError = true)]
    private static extern bool ClosePrinter(IntPtr hPrinter);

    // The name the spooler knows an object by: "\\server\name", or the name alone on this machine.
    private static string SpoolerName(string serverName, string name)
    {
        return string.IsNullOrEmpty(serverName) ? name : string.Format("\\\\{0}\\{1}", serverName.TrimStart('\\'), name);
    }

    /// <summary>
    /// Fills each printer name's entry with the port of that printer on the server
    /// (PRINTER_INFO_5: the printer name, then the port name). Returns 1 when every lookup
    /// succeeded, else 0.
    /// </summary>
    public static int GetPortName(string serverName, Dictionary<string, string> mapPrintNamePortName)
    {
        int nStatus = 1;
        foreach (string printerName in new List<string>(mapPrintNamePortName.Keys))
        {
            IntPtr hPrinter;
            if (!OpenPrinter(SpoolerName(serverName, printerName), out hPrinter, IntPtr.Zero))
            {
                Debug.WriteLine(string.Format("WSD::GetPortName: OpenPrinter {0} failed: {1}", printerName, Marshal.GetLastWin32Error()));
                nStatus = 0;
                continue;
            }
            int cbNeeded;
            GetPrinter(hPrinter, 5, IntPtr.Zero, 0, out cbNeeded);
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(cbNeeded, 1));
            if (GetPrinter(hPrinter, 5, buffer, cbNeeded, out cbNeeded))
            {
                mapPrintNamePortName[printerName] = Marshal.PtrToStringUni(Marshal.ReadIntPtr(buffer, IntPtr.Size));
            }
            else
            {
                nStatus = 0;
            }
            Marshal.FreeHGlobal(buffer);
            ClosePrinter(hPrinter);
        }
        return nStatus;
    }

    /// <summary>
    /// Asks the port's monitor (",XcvPort port" on the server) for each data name, filling its
    /// XcvDataInfo. Returns 0 when every query succeeded, else the first failing status or error.
    /// </summary>
    public static uint GetXcvData(string serverName, string portName, Dictionary<string, XcvDataInfo> mapDataInfo)
    {
        uint nStatus = 0;
        IntPtr hXcv;
        bool opened = OpenPrinter(SpoolerName(serverName, ",XcvPort " + portName), out hXcv, IntPtr.Zero);
        uint openError = opened ? 0 : (uint)Marshal.GetLastWin32Error();
        foreach (KeyValuePair<string, XcvDataInfo> entry in mapDataInfo)
        {
            XcvDataInfo info = entry.Value;
            info.reset();
            info.strDataName = entry.Key;
            info.dwStatus = info.dwLastError = openError;
            if (opened)
            {
                int cbNeeded;
                uint status;
                XcvData(hXcv, entry.Key, IntPtr.Zero, 0, IntPtr.Zero, 0, out cbNeeded, out status);
                IntPtr output = Marshal.AllocHGlobal(Math.Max(cbNeeded, 2));
                bool ok = XcvData(hXcv, entry.Key, IntPtr.Zero, 0, output, cbNeeded, out cbNeeded, out status);
                info.dwLastError = ok ? 0 : (uint)Marshal.GetLastWin32Error();
                info.dwStatus = ok ? status : info.dwLastError;
                if (info.dwStatus == 0)
                {
                    info.strDataValue = Marshal.PtrToStringUni(output, cbNeeded / 2).TrimEnd('\0');
                }
                Marshal.FreeHGlobal(output);
            }
            if (nStatus == 0)
            {
                nStatus = info.dwStatus;
            }
        }
        if (opened)
        {
            ClosePrinter(hXcv);
        }
        return nStatus;
    }

    /// <summary>
    /// Fills each device id's entry with the device's address: a printer name is first turned
    /// into its port name, then the WSD port monitor gives the port's DeviceID and PnPXID, whose
    /// UMB registry key records the device location. Returns 1 when every lookup succeeded, else 0.
    /// </summary>
    public static int GetDeviceAddress(string serverName, Dictionary<string, string> mapDeviceIdNetAddr, DeviceIDType deviceidtype)
    {
        int nStatus = 1;
        foreach (string deviceid in new List<string>(mapDeviceIdNetAddr.Keys))
        {
            string portName = deviceidtype == DeviceIDType.DEVICEID_IS_PRINTERNAME ? GetPortName(serverName, deviceid) : deviceid;
            Dictionary<string, XcvDataInfo> mapDataInfo = new Dictionary<string, XcvDataInfo>();
            mapDataInfo.Add("DeviceID", new XcvDataInfo());
            mapDataInfo.Add("PnPXID", new XcvDataInfo());
            if (portName.Length == 0 || GetXcvData(serverName, portName, mapDataInfo) != 0)
            {
                nStatus = 0;
                continue;
            }
            mapDeviceIdNetAddr[deviceid] = GetAddressFromRegistry(mapDataInfo["DeviceID"].strDataValue, mapDataInfo["PnPXID"].strDataValue);
        }
        return nStatus;
    }
}
