using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

namespace Oblatia.AdminTools.Libs.CE310
{
    sealed class CeUiLibraryMeter(CEMeterBaseSettings settings) : CeUiLibraryMeterBase(settings)
    {
        // Set before the base constructor resolves the pages, which take the core client.
        private readonly ICoreClient _coreClient = settings.CoreClient;

        /// <summary>
        /// The shared DLMS pages (CEDLMSMeterShared) are found beside this library's own; they pick
        /// their versions by [AtDeviceVersion].
        /// </summary>
        protected override Assembly[] AdditionalAssemblies => [typeof(CEDLMSMeterShared.Information.InformationPage).Assembly];

        protected override void OnConfigureServices(IServiceCollection serviceCollection) => serviceCollection.AddSingleton(_coreClient);

        protected override DeviceVersion GetDlmsDeviceVersion(string deviceType, string spodesVersion) =>
            Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == $"CE{deviceType} (SPODES v{spodesVersion})");
    }
}
