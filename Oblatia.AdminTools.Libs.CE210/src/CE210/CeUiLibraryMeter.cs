using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

namespace Oblatia.AdminTools.Libs.CE210;

internal sealed class CeUiLibraryMeter(CEMeterBaseSettings settings) : CeUiLibraryMeterBase(settings)
{
    // Set before the base constructor resolves the pages, which take the core client.
    private readonly ICoreClient _coreClient = settings.CoreClient;

    /// <summary>
    /// The shared DLMS pages (CEDLMSMeterShared) are found beside this library's own; they pick the CE210
    /// versions by [AtDeviceVersion].
    /// </summary>
    protected override Assembly[] AdditionalAssemblies => [typeof(CEDLMSMeterShared.Information.InformationPage).Assembly];

    protected override void OnConfigureServices(IServiceCollection serviceCollection) => serviceCollection.AddSingleton(_coreClient);

    /// <summary>
    /// Versions are matched by exact symbol, for example type "210" and version "4" give "CE210
    /// (SPODES v4)"; a symbol with no match returns null.
    /// </summary>
    protected override DeviceVersion GetDlmsDeviceVersion(string deviceType, string spodesVersion)
    {
        return Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == $"CE{deviceType} (SPODES v{spodesVersion})");
    }
}
