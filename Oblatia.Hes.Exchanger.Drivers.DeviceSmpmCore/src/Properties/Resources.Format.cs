namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Properties;

/// <summary>
/// Format strings of the resources, filled with their arguments.
/// </summary>
internal partial class Resources
{
    internal static string FMT_UNSUPPORTED_DATA_STATE(object state) =>
        string.Format(Culture, ResourceManager.GetString(nameof(FMT_UNSUPPORTED_DATA_STATE), Culture)!, state);
}
