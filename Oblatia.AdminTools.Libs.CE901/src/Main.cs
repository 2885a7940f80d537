using System.Resources;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CE901.Common;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901;

/// <summary>
/// The CE901 device UI library (IEC 61107 text mode, driver DL_CE_901): its versions, pages and
/// default settings. Name and description are those of MainFS.
/// </summary>
public sealed class Main : CELibraryUIBase
{
    /// <summary>
    /// Shared by every Main instance; MainFS.LanguageSet switches its culture.
    /// </summary>
    internal static StringLocalizerComposite StringLocalizer = new(
    [
        new ResourceManager("Oblatia.AdminTools.Libs.CE901.Properties.Resources", typeof(Main).Assembly),
    ]);

    public Main(ICoreClient client)
        : base(new CELibraryUIContext(client))
    {
    }

    public override string Symbol { get; } = "DL_UI_CE901";

    public override string HesDeviceLibSymbol { get; } = "DL_CE_901";

    public override CeVersion Version { get; } = new(1, 0, 0);

    public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFS();

    public static string GetString(string key) => StringLocalizer[key];

    /// <summary>
    /// The map that identifies the device; the driver then takes the map of the identified type.
    /// </summary>
    public override string GetProtocolMap(DeviceVersion version) => "PROTO_MAP_CE901_V1";

    public override AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime) => new CeUiLibraryMeter(version, runtime);

    public override bool GetDefaultChannelSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
    {
        settingInfo = new HesLibrarySettingInfo(
            "Default",
            "CHAN_TYPE_TCP",
            _ => "TCP (CE901)",
            new Dictionary<string, string>
            {
                ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "192.168.2.1",
                ["CHAN_TYPE_TCP_OP_IP_PORT"] = "25556",
                ["CHAN_TYPE_TCP_OP_USE_7E1"] = "false"
            });
        return true;
    }

    public override bool GetDefaultProtocolSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
    {
        settingInfo = new HesLibrarySettingInfo(
            "Default",
            "PROTO_IEC",
            _ => "IEC 61107 (CE901)",
            new Dictionary<string, string>
            {
                ["IEC_RESEND_COUNT"] = "3",
                ["IEC_WAIT_TIME"] = "300",
                ["IEC_MESSAGE_DELAY"] = "200"
            });
        return true;
    }

    public override DeviceSessionData GetDefaultSessionData(DeviceVersion version) => new() { Timeout = 15 };
}

/// <summary>
/// Describes the library to the host: the ids of supported channels and protocols, and the device
/// versions, one per identification the meter answers with.
/// </summary>
public class MainFS : DeviceLibraryFs
{
    public MainFS()
    {
        DeviceClass = DeviceClasses.None;
        Caption = "CE901";
        Description = "CE901";
        Symbol = "AT_DEVICE_LIB_CE_901";

        CommChannelsIds = ["CHAN_TYPE_TCP", "CHAN_TYPE_RS232"];
        ExchProtocolsIds = ["PROTO_IEC"];
        DevVersions = [CreateVersion(IecDeviceTypes.BU03), CreateVersion(IecDeviceTypes.BU04)];
    }

    public override void LanguageSet(System.Globalization.CultureInfo culture)
    {
        Main.StringLocalizer.SetCulture(culture);
    }

    private DeviceVersion CreateVersion(string symbol) => new(this)
    {
        Caption = symbol,
        ScopDescription = symbol,
        Symbol = symbol,
        RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.TimeOut | DeviceSessionRequiredSettings.CommPortSettings | DeviceSessionRequiredSettings.PhysicalChannelDeviceType,
    };
}
