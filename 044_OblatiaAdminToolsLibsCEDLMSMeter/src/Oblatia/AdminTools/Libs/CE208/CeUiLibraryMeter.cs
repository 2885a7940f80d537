using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE208
{
    sealed class CeUiLibraryMeter : CeUiLibraryMeterBase
    {
        public CeUiLibraryMeter(CEMeterBaseSettings settings) : base(settings)
        {
        }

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
