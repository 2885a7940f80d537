/*
 * Entry point of the CE401 UI library: it names the library and its HES driver, exposes the MainFs
 * descriptor and builds a CeUiLibraryMeter for a chosen version. One static composite localizer
 * supplies page text, Name and Description, so a culture set through MainFs reaches all of them.
 * The default session, channel and protocol settings are the same for every version.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE401
{
    /// <summary>
    /// The CE401 device UI library (DLMS/SPODES, driver DL_CE_401): its versions (MainFs), its data and journal
    /// pages, the shared DLMS pages and the default settings.
    /// </summary>
    public sealed class Main : CELibraryUIBase
    {
        public override string Symbol { get; } = "DL_UI_CE401";
        public override string HesDeviceLibSymbol { get; } = "DL_CE_401";
        public override CeVersion Version { get; } = new(1, 0, 0);
        public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFs();

        public Main(ICoreClient client) : base(new CELibraryUIContext(client)) { }

        /// <summary>
        /// Shared by every device of the library; MainFs.LanguageSet switches its culture.
        /// </summary>
        internal static StringLocalizerComposite StringLocalizer = new([CEDlmsMeterCommon.Properties.Resources.ResourceManager, Properties.Resources.ResourceManager, SharedResources.Properties.Resources.ResourceManager]);

        public static string GetString(string key) => StringLocalizer[key];

        /// <summary>
        /// Every version gets the same protocol map; the version argument is not read.
        /// </summary>
        public override string GetProtocolMap(DeviceVersion version) => "PROTO_MAP_SPODES_CE401_V1";

        /// <summary>
        /// Each call builds a new device from this assembly, the requested version, the shared
        /// localizer and the core client held by the base.
        /// </summary>
        public override AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
            => new CeUiLibraryMeter(new(typeof(Main).Assembly, version, StringLocalizer, runtime, CoreClient));

        public override string Name => GetString(nameof(Properties.Resources.LibName));
        public override string Description => GetString(nameof(Properties.Resources.LibDescription));

        /// <summary>
        /// A new object is built per call, so a caller can change it without affecting later
        /// defaults.
        /// </summary>
        public override DeviceSessionData GetDefaultSessionData(DeviceVersion version)
            => new() { Timeout = 120, DestinationAddr = "16", Password = "1234567812345678" };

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
