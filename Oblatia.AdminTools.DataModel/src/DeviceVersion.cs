namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// One version (model variant) of a device library; Symbol identifies it within the library.
/// </summary>
public class DeviceVersion
{
    public DeviceVersion(DeviceLibraryFs deviceLibrary)
    {
        DeviceLibrary = deviceLibrary;
    }

    public DeviceLibraryFs DeviceLibrary { get; }
    public string Symbol { get; set; } = "";
    public string Caption { get; set; } = "";
    public string ScopDescription { get; set; } = "";
    public DeviceSessionRequiredSettings RequiredDeviceSessionSettings { get; set; }
    public HashSet<DeviceVersionFeatures> Features { get; set; } = new();

    public override string ToString() => Caption;
}
