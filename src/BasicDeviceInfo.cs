/*
 * Holds five strings that identify one device: serial, vendor, device ID, registry path and model
 * name, all set together by the constructor.
 */
using System.Runtime.CompilerServices;

public class BasicDeviceInfo
{
    /// <summary>
    /// Stores each argument as given, with no null or empty checks.
    /// </summary>
    public BasicDeviceInfo(string serial, string vendor, string deviceid, string registrypath, string modelname)
    {
        this.Serial_ = serial;
        this.Vendor_ = vendor;
        this.DeviceID_ = deviceid;
        this.RegistryPath_ = registrypath;
        this.ModelName_ = modelname;
    }

    public string Serial_;
    public string Vendor_;
    public string DeviceID_;
    public string RegistryPath_;
    public string ModelName_;
}
