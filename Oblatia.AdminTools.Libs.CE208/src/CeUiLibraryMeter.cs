using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using System.Reflection;

namespace Oblatia.AdminTools.Libs.CE208
{
    sealed class CeUiLibraryMeter(CEMeterBaseSettings settings) : CeUiLibraryMeterBase(settings)
    {
        // Set before the base constructor resolves the pages, which take the core client.
        private readonly ICoreClient _coreClient = settings.CoreClient;

        /// <summary>
        /// The shared DLMS pages (CEDLMSMeterShared) are found beside this library's own; they pick
        /// the CE208 versions by [AtDeviceVersion].
        /// </summary>
        protected override Assembly[] AdditionalAssemblies => [typeof(CEDLMSMeterShared.Information.InformationPage).Assembly];

        protected override void OnConfigureServices(IServiceCollection serviceCollection) => serviceCollection.AddSingleton(_coreClient);

        /// <summary>
        /// Builds the symbol in the form used by MainFs, e.g. type "208" and version "4" give
        /// "CE208 (SPODES v4)"; it returns null when no version matches.
        /// </summary>
        protected override DeviceVersion? GetDlmsDeviceVersion(string deviceType, string spodesVersion)
        {
            return Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == $"CE{deviceType} (SPODES v{spodesVersion})");
        }
    }
}
