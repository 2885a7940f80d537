/*
 * Entry point of the CE210 UI library. The two key attributes name the properties whose values
 * identify it: Symbol for the UI registry and HesDeviceLibSymbol for the HES device library. For
 * each device version it builds a CeUiLibraryMeter that shares the static StringLocalizer and the
 * core client. It also supplies defaults for the session, the channel (RS232) and the protocol
 * (DLMS). Its device description comes from building that UI against a stub runtime.
 * MainFs.LanguageSet switches the culture of the same localizer that Name and Description read
 * through GetString.
 */
using System.Linq;
using System.Reflection;
using System.Resources;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.AdminTools.Libs.CE210.Properties;
using Oblatia.AdminTools.SharedResources.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Stubs;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE210;

[AtLibraryKey(nameof(Symbol))]
[AtHesLibraryKey(nameof(HesDeviceLibSymbol))]
public class Main : CELibraryUIBase
{
    public override string Symbol { get; } = "DL_UI_CE210";
    public override string HesDeviceLibSymbol { get; } = "DL_CE_210";
    public override CeVersion Version { get; } = new(1, 0, 0);
    public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFs();

    public Main(ICoreClient client)
        : base(new CELibraryUIContext(client))
    {
    }

    /// <summary>
    /// Composite over the resource managers of the common DLMS meter library, this library and the
    /// shared resources, so a key from any of the three resolves. It is static, so every Main
    /// instance and every created device sees the culture set through MainFs.LanguageSet.
    /// </summary>
    internal static StringLocalizerComposite StringLocalizer = new([CEDlmsMeterCommon.Properties.Resources.ResourceManager, CE210.Properties.Resources.ResourceManager, SharedResources.Properties.Resources.ResourceManager]);

    public static string GetString(string key) => StringLocalizer[key];

    public override string GetProtocolMap(DeviceVersion version)
    {
        // The same map symbol is returned whatever version is passed.
        return "PROTO_MAP_SPODES_CE210_V1";
    }

    public override AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
    {
        // Each call creates a new meter UI bound to this assembly, the requested version, the
        // shared localizer, the caller's runtime and the client held by the base context.
        return new CeUiLibraryMeter(new(typeof(Main).Assembly, version, StringLocalizer, runtime, CoreClient));
    }

    public override string Name => GetString(nameof(CE210.Properties.Resources.LibName));
    public override string Description => GetString(nameof(CE210.Properties.Resources.LibDescription));

    public override byte[]? LibraryIcon => null;

    public override DeviceSessionData? GetDefaultSessionData(DeviceVersion version)
    {
        // These fill exactly the three settings that the CE210 version in MainFs marks as
        // required: timeout, destination address and password.
        return new DeviceSessionData()
        {
            Timeout = 120,
            DestinationAddr = "16",
            Password = "1234567812345678"
        };
    }

    public override bool GetDefaultChannelSettings(DeviceVersion version, out HesLibrarySettingInfo? settingInfo)
    {
        settingInfo = DefaultSettings.DefaultRS232Settings;

        return true;
    }

    public override bool GetDefaultProtocolSettings(DeviceVersion version, out HesLibrarySettingInfo? settingInfo)
    {
        settingInfo = DefaultSettings.DefaultDLMSProtocolSettings;

        return true;
    }

    public override AtDeviceDescription? GetDeviceDescription(DeviceVersion version)
    {
        // The UI is built against StubRuntime.Instance rather than a live runtime. If GetLibraryUI
        // yields null or another type, the description still returns, with empty Pages and
        // Parameters lists.
        var devDescription = (GetLibraryUI(version, StubRuntime.Instance) as CeUiLibraryMeter)?.Configuration;

        return new AtDeviceDescription
        {
            Pages = devDescription?.Pages.Values.ToList() ?? [],
            Parameters = devDescription?.Parameters.Values.ToList() ?? [],
            Version = version,
        };
    }
}
