using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

namespace Oblatia.AdminTools.Libs.CE401
{
    internal sealed class CeUiLibraryMeter(CEMeterBaseSettings settings) : CeUiLibraryMeterBase(settings)
    {
        // Set before the base constructor resolves the pages, which take the core client.
        private readonly ICoreClient _coreClient = settings.CoreClient;

        /// <summary>
        /// The shared DLMS pages (CEDLMSMeterShared) are found beside this library's own; they pick the CE401
        /// versions by [AtDeviceVersion].
        /// </summary>
        protected override Assembly[] AdditionalAssemblies => [typeof(CEDLMSMeterShared.Information.InformationPage).Assembly];

        protected override void OnConfigureServices(IServiceCollection serviceCollection) => serviceCollection.AddSingleton(_coreClient);

        /// <summary>
        /// Type "401" and SPODES version "4" give "CE401 (SPODES v4)", a symbol MainFs lists; no match gives null.
        /// </summary>
        protected override DeviceVersion GetDlmsDeviceVersion(string deviceType, string spodesVersion)
            => Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == $"CE{deviceType} (SPODES v{spodesVersion})");
    }
}
