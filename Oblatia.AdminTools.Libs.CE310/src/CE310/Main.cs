/*
 * Entry point of the CE310 UI library: it names the library, exposes its MainFs description and
 * creates a CeUiLibraryMeter per device with this assembly, the shared localizer, the runtime and
 * the core client. It reuses the CE308 driver and protocol map, and returns fixed defaults for the
 * session, an RS232 channel and the DLMS protocol.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE310
{
    public class Main : CELibraryUIBase
    {
        public override string Symbol { get; } = "DL_UI_CE310";
        /// <summary>
        /// No driver of its own: a CE310 is polled by the CE308 driver, over the CE308 map.
        /// </summary>
        public override string HesDeviceLibSymbol { get; } = "DL_CE_308";
        public override CeVersion Version { get; } = new CeVersion(1, 0, 0);
        public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFs();

        public Main(ICoreClient client) : base(new CELibraryUIContext(client)) { }

        /// <summary>
        /// One localizer for the whole library, over the common DLMS resources and the shared
        /// resources; MainFs.LanguageSet changes its culture, and the pages and page data read it
        /// here.
        /// </summary>
        internal static StringLocalizerComposite StringLocalizer = new StringLocalizerComposite(new[]
        {
            CEDlmsMeterCommon.Properties.Resources.ResourceManager,
            SharedResources.Properties.Resources.ResourceManager,
        });

        /// <summary>
        /// The version argument is ignored, so SPODES v2 and v4 devices get the same CE308 map.
        /// </summary>
        public override string GetProtocolMap(DeviceVersion version) => "PROTO_MAP_SPODES_CE308_V1";

        /// <summary>
        /// Builds a new meter for each call; CoreClient is the base class property.
        /// </summary>
        public override AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime) =>
            new CeUiLibraryMeter(new CEMeterBaseSettings(typeof(Main).Assembly, version, StringLocalizer, runtime, CoreClient));

        /// <summary>
        /// Same values for every version; they fill the three settings each version marks as
        /// required in MainFs.
        /// </summary>
        public override DeviceSessionData GetDefaultSessionData(DeviceVersion version) =>
            new DeviceSessionData() { Timeout = 120, DestinationAddr = "16", Password = "1234567812345678" };

        /// <summary>
        /// Both settings methods always return true, so every version is offered a default.
        /// </summary>
        public override bool GetDefaultChannelSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
        {
            settingInfo = DefaultSettings.DefaultRS232Settings;
            return true;
        }

        public override bool GetDefaultProtocolSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
        {
            settingInfo = DefaultSettings.DefaultDLMSProtocolSettings;
            return true;
        }
    }
}
