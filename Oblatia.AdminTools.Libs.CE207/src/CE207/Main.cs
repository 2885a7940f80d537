/*
 * Registers the CE207 meter library with the admin tool. It names the library and its HES
 * counterpart, holds the shared string localizer, and gives out per-version protocol maps, channel
 * and protocol defaults and device objects. The SMP-M v1 version is singled out in both the
 * protocol map and the protocol settings, and every other version gets the SPODES/DLMS choice.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE207
{
    public class Main : CELibraryUIBase
    {
        public override string Symbol { get; } = "DL_UI_CE207";
        public override string HesDeviceLibSymbol { get; } = "DL_CE_207";
        public override CeVersion Version { get; } = new CeVersion(1, 0, 0);
        public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFs();

        public Main(ICoreClient client) : base(new CELibraryUIContext(client)) { }

        /// <summary>
        /// Lookups search the common DLMS, CE207 and shared resource managers, and
        /// MainFs.LanguageSet switches the culture on this localizer and on all three resource
        /// classes, so a new manager has to be added in both places.
        /// </summary>
        internal static StringLocalizerComposite StringLocalizer = new StringLocalizerComposite(new[]
        {
            CEDlmsMeterCommon.Properties.Resources.ResourceManager,
            CE207.Properties.Resources.ResourceManager,
            SharedResources.Properties.Resources.ResourceManager,
        });

        internal static string GetString(string key) => StringLocalizer[key];

        /// <summary>
        /// Only an exact match with the SMP-M v1 symbol selects the SMP-M map, so the SPODES v2 and
        /// v4 versions both get the SPODES map.
        /// </summary>
        public override string GetProtocolMap(DeviceVersion version) =>
            version.Symbol == Consts.Symbols.Versions.SMPMv1 ? "PROTO_MAP_SMP_M_CE207_V1" : "PROTO_MAP_SPODES_CE207_V1";

        /// <summary>
        /// Each call builds a new meter from this assembly, the given version, the shared
        /// localizer, the runtime and the core client.
        /// </summary>
        public override AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime) =>
            new CeUiLibraryMeter(new CEMeterBaseSettings(typeof(Main).Assembly, version, StringLocalizer, runtime, CoreClient));

        public override string Name => GetString(nameof(CE207.Properties.Resources.LibName));
        public override string Description => GetString(nameof(CE207.Properties.Resources.LibDescription));

        public override DeviceSessionData GetDefaultSessionData(DeviceVersion version) =>
            new DeviceSessionData() { Timeout = 120, DestinationAddr = "16", Password = "1234567812345678" };

        public override bool GetDefaultChannelSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
        {
            settingInfo = DefaultSettings.DefaultRS232Settings;
            return true;
        }

        public override bool GetDefaultProtocolSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
        {
            settingInfo = version.Symbol == Consts.Symbols.Versions.SMPMv1
                ? DefaultSettings.DefaultSMPMProtocolSettings
                : DefaultSettings.DefaultDLMSProtocolSettings;
            return true;
        }
    }
}
