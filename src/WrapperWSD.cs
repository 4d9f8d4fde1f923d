using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Net.Sockets;
using Microsoft.Win32;
using DeviceIOWrapper;

public class XcvDataInfo
{
   public string strDataName;
   public string strDataValue;
   public uint dwStatus;
   public uint dwLastError;

   public void reset()
   {
      strDataName = "";
      strDataValue = "";
      dwStatus = 0;
      dwLastError = 0;
   }

}


public partial class WrapperWSD
{
	public WrapperWSD()
	{
	}

    /// <summary>
    /// Get the port name for a specific device that uses the WSD port.
    /// The caller should specify the print server name and a
    /// printer name that is already attached to the server using the WSD port monitor.
    /// </summary>
    /// <param name="serverName">name of print server that has the referenced printer attached</param>
    /// <param name="printerName">name of the printer</param>
    /// <returns>a port name that is suitable to access the specified printer that uses the WSD port monitor. If the lookup
    /// fails, an empty string will be returned</returns>
    public static string GetPortName(string serverName, string printerName)
    {
        Debug.WriteLine(string.Format("WSD::GetPortName: serverName:{0}, printerName:{1}", serverName, printerName));
        int nStatus = 0;
        string strPortName = null;
        Dictionary<string, string> mapPrintNamePortName = null;
        strPortName = "";

        mapPrintNamePortName = new Dictionary<string, string>();
        mapPrintNamePortName.Add(printerName, strPortName);
        nStatus = WrapperWSD.GetPortName(serverName, mapPrintNamePortName);
        if (nStatus == 1)
        {
            strPortName = mapPrintNamePortName[printerName];
        }
        return strPortName;
    }

    /// <summary>
    /// Get the device IP address for a device connected on the WSD port.
    /// 
    /// The caller specifies the server name and either deviceidtype = DeviceIDType.DEVICEID_IS_PORTNAME
    /// with deviceid = portName (as obtained by WrapperWSD.GetPortName)
    /// or deviceidtype = DeviceIDType.DEVICEID_IS_PRINTERNAME with deviceid = printerName.
    /// </summary>
    /// <param name="serverName">the name of the server</param>
    /// <param name="deviceid">a port name or a printer name, see description</param>
    /// <param name="deviceidtype">specifies what type of opaque string to pass in "deviceid"</param>
    /// <returns>The device IP address or empty string if the lookup fails</returns>
    public static string GetDeviceAddress(string serverName, string deviceid, DeviceIDType deviceidtype)
    {
        int nStatus = 0;
        string strPnpxAddress = null;
        Dictionary<string, string> mapDeviceIdNetAddr = null;

        strPnpxAddress = "";
        mapDeviceIdNetAddr = new Dictionary<string, string>();
        mapDeviceIdNetAddr.Add(deviceid, "");
        nStatus = WrapperWSD.GetDeviceAddress(serverName, mapDeviceIdNetAddr, deviceidtype);
        if (nStatus == 1)
        {
            strPnpxAddress = mapDeviceIdNetAddr[deviceid];
        }
        return strPnpxAddress;
    }

    /// <summary>
    /// Reads the registry to retrieve the host of the device location URI
    /// that is recorded under the device's UMB enumeration key.
    /// </summary>
    /// <param name="deviceId"></param>
    /// <param name="pnpxID"></param>
    /// <returns>the host of the device location or an empty string</returns>
    public static string GetAddressFromRegistry(string deviceId, string pnpxID)
    {
        string deviceURIValue = null;
        string regPath = null;
        string deviceAddress = null;

        deviceURIValue = "";
        regPath = "";
        deviceAddress = "";

        try
        {
            regPath = string.Format("System\\CurrentControlSet\\Enum\\{0}\\UMB", deviceId, pnpxID);
            using (RegistryKey lmKey = Registry.LocalMachine.OpenSubKey(regPath))
            {
                if (lmKey != null)
                {
                    foreach (string subkey in lmKey.GetSubKeyNames())
                    {
                        using (RegistryKey currentkey = lmKey.OpenSubKey(subkey))
                        {
                            try
                            {
                                deviceURIValue = currentkey.GetValue("LocationInformation").ToString();
                                break;
                            }
                            catch (Exception e) { }
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(deviceURIValue) == false)
            {
                Uri deviceURI = new Uri(deviceURIValue);
                deviceAddress = deviceURI.Host;
            }
            Debug.WriteLine(string.Format("WSD::GetAddressFromRegistry: deviceId:{0}, pnpxID:{1}, deviceURIValue:{2}, deviceAddress:{3}", deviceId, pnpxID, deviceURIValue, deviceAddress));
        }
        catch (ArgumentNullException ex1)
        {
            Debug.WriteLine(string.Format("WSD::GetAddressFromRegistry: deviceId:{0}, pnpxID:{1}, deviceURIValue:{2}, deviceAddress:{3}", deviceId, pnpxID, deviceURIValue, deviceAddress));
            Debug.WriteLine(string.Format("WSD::GetAddressFromRegistry: Null Argument Exception:{0}", ex1.Message));
        }
        catch (ArgumentException ex2)
        {
            Debug.WriteLine(string.Format("WSD::GetAddressFromRegistry: deviceId:{0}, pnpxID:{1}, deviceURIValue:{2}, deviceAddress:{3}", deviceId, pnpxID, deviceURIValue, deviceAddress));
            Debug.WriteLine(string.Format("WSD::GetAddressFromRegistry: Argument Exception:{0}", ex2.Message));
        }
        catch (Exception ex3)
        {
            Debug.WriteLine(string.Format("WSD::GetAddressFromRegistry: deviceId:{0}, pnpxID:{1}, deviceURIValue:{2}, deviceAddress:{3}", deviceId, pnpxID, deviceURIValue, deviceAddress));
            Debug.WriteLine(string.Format("WSD::GetAddressFromRegistry: General Exception:{0}", ex3.Message));
        }
        return deviceAddress;
    }

    /// <summary>
    /// Queries one XcvData value of a port on the given server.
    /// </summary>
    public static uint GetXcvData(string serverName, string portName, string xcvDataName, ref string xcvDataValue)
    {
        uint nStatus = 0;
        Dictionary<string, XcvDataInfo> mapDataInfo= null;
        XcvDataInfo xcvDataInfo = null;

        Debug.WriteLine(string.Format("WSD::GetXcvData: serverName:{0}, portName:{1}, xcvDataName:{2}", serverName, portName, xcvDataName));
        nStatus = 0;

        xcvDataInfo = new XcvDataInfo();
        mapDataInfo = new Dictionary<string,XcvDataInfo>();
        mapDataInfo.Add(xcvDataName, xcvDataInfo);
        nStatus = WrapperWSD.GetXcvData(serverName, portName, mapDataInfo);
        xcvDataValue = mapDataInfo[xcvDataName].strDataValue;
        return nStatus;
    }

}
