using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

namespace Oblatia.AdminTools.Libs.CE210;

internal sealed class CeUiLibraryMeter : CeUiLibraryMeterBase
{
    public CeUiLibraryMeter(CEMeterBaseSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Versions are matched by exact symbol, for example type "210" and version "4" give "CE210
    /// (SPODES v4)"; a symbol with no match returns null.
    /// </summary>
    protected override DeviceVersion GetDlmsDeviceVersion(string deviceType, string spodesVersion)
    {
        return Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == $"CE{deviceType} (SPODES v{spodesVersion})");
    }
}
