using System.Reflection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE901.Common;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901;

internal sealed class CeUiLibraryMeter : CeUiLibraryMeterIec
{
    public CeUiLibraryMeter(DeviceVersion version, Runtime runtime)
        : base(Assembly.GetExecutingAssembly(), version, Main.StringLocalizer, runtime)
    {
    }

    /// <summary>
    /// Exact match on the version symbol; null when the library has no such version.
    /// </summary>
    protected override DeviceVersion GetIecDeviceVersion(string deviceType)
        => Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == deviceType);
}
