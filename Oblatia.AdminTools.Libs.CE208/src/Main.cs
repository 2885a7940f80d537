/*
 * Main is the CE208 UI library's entry point. It names the library through its symbols, its
 * version and its MainFs descriptor, and it turns a chosen DeviceVersion and a runtime into a
 * CeUiLibraryMeter. The library's strings come from one static composite localizer that pages and
 * commands share, and MainFs.LanguageSet switches its culture. The defaults for session, channel
 * and protocol settings ignore the version, so both CE208 versions get the same values.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using SkiaSharp;
using System;
using System.Reflection;
using System.Text;

namespace Oblatia.AdminTools.Libs.CE208
{
    public class Main : CELibraryUIBase
    {
        public override string Symbol { get; } = "DL_UI_CE208";
        public override string HesDeviceLibSymbol { get; } = "DL_CE_208";
        public override CeVersion Version { get; } = new CeVersion(1, 0, 0);
        public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFs();

        public Main(ICoreClient client) : base(new CELibraryUIContext(client)) { }

        /// <summary>
        /// Static, so pages and commands reach it through Main without an instance. It combines the
        /// common DLMS meter resources, this library's own resources and the shared resources.
        /// </summary>
        internal static Oblatia.Hes.Exchanger.Core.StringLocalizerComposite StringLocalizer = new StringLocalizerComposite(new[]
        {
            Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties.Resources.ResourceManager,
            Oblatia.AdminTools.Libs.CE208.Properties.Resources.ResourceManager,
            Oblatia.AdminTools.SharedResources.Properties.Resources.ResourceManager,
        });

        internal static string GetString(string key)
        {
            return StringLocalizer[key];
        }

        /// <summary>
        /// The version is ignored, so SPODES v2 and v4 share one protocol map.
        /// </summary>
        public override string GetProtocolMap(DeviceVersion version)
        {
            return "PROTO_MAP_SPODES_CE208_V1";
        }

        public override AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
        {
            // Bundles this assembly, the version, the shared localizer, the runtime and the core
            // client. The meter then hands the client to its pages through dependency injection.
            return new CeUiLibraryMeter(new CEMeterBaseSettings(typeof(Main).Assembly, version, StringLocalizer, runtime, CoreClient));
        }

        internal DeviceData CreateDeviceData(DeviceVersion version)
        {
            return new DeviceData(version);
        }

        public override string Name { get { return Main.GetString(nameof(Oblatia.AdminTools.Libs.CE208.Properties.Resources.LibName)); } }
        public override string Description { get { return Main.GetString(nameof(Oblatia.AdminTools.Libs.CE208.Properties.Resources.LibDescription)); } }
        public override byte[] LibraryIcon { get { return null; } }

        public override DeviceSessionData GetDefaultSessionData(DeviceVersion version)
        {
            // The timeout, destination address and password here match the three session settings
            // that MainFs marks as required for each version.
            return new DeviceSessionData() { Timeout = 120, DestinationAddr = "16", Password = "1234567812345678" };
        }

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
