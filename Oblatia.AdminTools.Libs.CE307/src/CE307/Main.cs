/*
 * Plugs the CE307 meter into the admin tool's device-library framework. Main describes the
 * library: its symbols, localized name and description, and per-version defaults for the protocol
 * map, session data, channel settings and protocol settings, each chosen by the DeviceVersion
 * symbol. CreateDevice builds a CeUiLibraryMeter from this assembly, the version, the shared
 * localizer, the runtime and the core client. That meter registers the client in its own service
 * collection and adds the shared DLMS page assembly. All localized text comes from one static
 * composite localizer over three resource managers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE307;

/// <summary>
/// Per-device UI meter for CE307. The settings passed from Main.CreateDevice carry the assembly,
/// version, localizer, runtime and core client that the base class works with.
/// </summary>
[SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<ビジー>")]
internal sealed class CeUiLibraryMeter(CEMeterBaseSettings settings) : CeUiLibraryMeterBase(settings)
{
    // Set before the base constructor resolves the pages, which take the core client.
    private readonly ICoreClient _coreClient = settings.CoreClient;

    private const string FirmwareSpodes2V0 = "10";

    private readonly string[] UnbNotUsed =
    {
        "AT_DEVICE_MANUFACTURE_DATE_PARAMETER",
        "AT_DEVICE_MODEL_PARAMETER",
        "AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER"
    };

    /// <summary>
    /// Registers the core client as a singleton, so pages resolved from this service collection can
    /// take it in their constructors.
    /// </summary>
    protected override void OnConfigureServices(IServiceCollection serviceCollection) => serviceCollection.AddSingleton(_coreClient);

    /// <summary>
    /// The shared DLMS pages (CEDLMSMeterShared) are found beside this library's own; they pick
    /// their versions by [AtDeviceVersion].
    /// </summary>
    protected override Assembly[] AdditionalAssemblies => [typeof(CEDLMSMeterShared.Information.InformationPage).Assembly];

    /// <summary>
    /// Builds a symbol from its parts and returns the first matching version of the device library
    /// reached through Version, or the default when none matches. For example, deviceType "307" and
    /// spodesVersion "2" give "CE307 (SPODES v2)".
    /// </summary>
    protected override DeviceVersion GetDlmsDeviceVersion(string deviceType, string spodesVersion)
    {
        return Version.DeviceLibrary.DevVersions.FirstOrDefault(x =>
            x.Symbol == ("CE" + deviceType + " " + "(" + "SPODES v" + spodesVersion + ")"));
    }   

    protected override async Task OnSessionOpenCompleteCallback(IDeviceSession session)
    {
        await base.OnSessionOpenCompleteCallback(session);
    }
}


public class Main : CELibraryUIBase
{
    public override string Symbol { get; } = "DL_UI_CE307";

    public override string HesDeviceLibSymbol { get; } = "DL_CE_307";
    public override CeVersion Version { get; } = new CeVersion(1, 0, 0);
    public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFs();

    public Main(ICoreClient client) : base(new CELibraryUIContext(client))
    {
    }

    /// <summary>
    /// Looks the key up in the static composite localizer, which every Main instance and every
    /// meter it creates share.
    /// </summary>
    internal static string GetString(string key)
    {
        return StringLocalizer[key];
    }

    /// <summary>
    /// Only "CE307 (SMPM v1)" gets the SMP-M map. Both SPODES symbols and any unknown symbol fall
    /// back to the same SPODES map.
    /// </summary>
    public override string GetProtocolMap(DeviceVersion version)
    {
        return version.Symbol switch
        {
            "CE307 (SPODES v2)" => "PROTO_MAP_SPODES_CE307_V1",
            "CE307 (SPODES v4)" => "PROTO_MAP_SPODES_CE307_V1",
            "CE307 (SMPM v1)" => "PROTO_MAP_SMP_M_CE307_V1",
            _ => "PROTO_MAP_SPODES_CE307_V1"
        };
    }

    /// <summary>
    /// Passes this assembly and the core client on, so the new meter finds this library's pages and
    /// can register the client for them.
    /// </summary>
    public override AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
    {
        return new CeUiLibraryMeter(
            new CEMeterBaseSettings(typeof(Main).Assembly, version, StringLocalizer, runtime, CoreClient));
    }

    internal DeviceData CreateDeviceData(DeviceVersion version)
    {
        return new DeviceData(version);
    }

    public override string Name => GetString("LibName");

    public override string Description => GetString("LibDescription");

    public override byte[] LibraryIcon => null;

    /// <summary>
    /// Every branch, including the fallback, returns a fresh object with the same timeout,
    /// destination address and password. The result therefore does not yet depend on the version.
    /// </summary>
    public override DeviceSessionData GetDefaultSessionData(DeviceVersion version)
    {
        return version.Symbol switch
        {
            "CE307 (SPODES v2)" => new DeviceSessionData()
            {
                Timeout = 120,
                DestinationAddr = "16",
                Password = "1234567812345678"
            },
            "CE307 (SPODES v4)" => new DeviceSessionData()
            {
                Timeout = 120,
                DestinationAddr = "16",
                Password = "1234567812345678"
            },
            "CE307 (SMPM v1)" => new DeviceSessionData()
            {
                Timeout = 120,
                DestinationAddr = "16",
                Password = "1234567812345678"
            },
            _ => new DeviceSessionData()
            {
                Timeout = 120,
                DestinationAddr = "16",
                Password = "1234567812345678"
            }
        };
    }

    /// <summary>
    /// Every version gets the default RS-232 settings, and the method always reports success.
    /// </summary>
    public override bool GetDefaultChannelSettings(DeviceVersion version,
        out HesLibrarySettingInfo settingInfo)
    {
        settingInfo = DefaultSettings.DefaultRS232Settings;
        return true;
    }

    /// <summary>
    /// SMPM v1 gets the SMPM protocol settings. Both SPODES symbols and any other symbol get the
    /// DLMS settings, and every path returns true.
    /// </summary>
    public override bool GetDefaultProtocolSettings(DeviceVersion version,
        out HesLibrarySettingInfo settingInfo)
    {
        switch (version.Symbol)
        {
            case "CE307 (SPODES v2)":
                settingInfo = DefaultSettings.DefaultDLMSProtocolSettings;
                return true;
            case "CE307 (SPODES v4)":
                settingInfo = DefaultSettings.DefaultDLMSProtocolSettings;
                return true;
            case "CE307 (SMPM v1)":
                settingInfo = DefaultSettings.DefaultSMPMProtocolSettings;
                return true;
        }

        settingInfo = DefaultSettings.DefaultDLMSProtocolSettings;
        return true;
    }

    /// <summary>
    /// Static, so a single instance serves GetString and every meter created by CreateDevice. It
    /// combines the common DLMS, CE307 and shared resource managers in that order.
    /// </summary>
    internal static StringLocalizerComposite StringLocalizer = new(new[]
        {
            Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties.Resources.ResourceManager,
            Oblatia.AdminTools.Libs.CE307.Properties.Resources.ResourceManager,
            Oblatia.AdminTools.SharedResources.Properties.Resources.ResourceManager
        })
    { };
}
