/*
 * Describes the CE100 library to the host: its symbols, version, localized texts, default channel,
 * protocol and session settings, and the device factory. Main holds the static localizer read
 * through GetString and the static core client used by Send. MainFS supplies the catalog: channel
 * and protocol identifiers, one device version, the icon and the culture switch.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDevice;
using System.Threading.Tasks;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE100;

public sealed class Main : CELibraryUIBase
{
    /// <summary>
    /// Shared across instances and with CeUiLibraryMeter; it reads this assembly's resources, and
    /// the culture that LanguageSet gives it governs every GetString lookup.
    /// </summary>
    internal static StringLocalizerComposite StringLocalizer
        = new StringLocalizerComposite(new[]
        {
            Properties.Resources.ResourceManager,
        }, null);

    /// <summary>
    /// Static, so each new Main replaces the client for all callers; before any Main exists, Send
    /// does nothing.
    /// </summary>
    private static ICoreClient _coreClient = null;

    public Main(ICoreClient client)
        : base(new CELibraryUIContext(client))
    {
        _coreClient = client;
    }

    /// <inheritdoc />
    public override string Symbol { get; } = "DL_UI_CE100";

    /// <inheritdoc />
    public override string HesDeviceLibSymbol { get; } = "DL_CE_100";

    /// <inheritdoc />
    public override CeVersion Version { get; } = new(1, 1, 0);

    /// <inheritdoc />
    public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFS();

    /// <summary>
    /// Forwards the request only when a client is set; any exception from sending is caught and
    /// dropped, so it never reaches the caller.
    /// </summary>
    public static async Task Send<TRequest>(TRequest e)
        where TRequest : IRequest
    {
        if (_coreClient != null)
        {
            try
            {
                await _coreClient.Send(e);
            }
            catch (Exception)
            {
            }
        }
    }

    public static string GetString(string key)
    {
        return StringLocalizer[key];
    }

    /// <inheritdoc />
    public override string GetProtocolMap(DeviceVersion version)
    {
        return "PROTO_MAP_CE100_V1";
    }

    /// <inheritdoc />
    public override AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
    {
        return new CeUiLibraryMeter(version, runtime);
    }

    /// <inheritdoc />
    public override string Name => GetString(nameof(Properties.Resources.LibName));

    /// <inheritdoc />
    public override string Description => GetString(nameof(Properties.Resources.LibDescription));

    /// <inheritdoc />
    public override byte[] LibraryIcon => null;

    /// <summary>
    /// Always returns true with one TCP preset whose options are all given as strings.
    /// </summary>
    public override bool GetDefaultChannelSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
    {
        settingInfo = new HesLibrarySettingInfo(
            "Default",
            "CHAN_TYPE_TCP",
            _ => "TCP (CE100)",
            new Dictionary<string, string>
            {
                ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = "192.168.2.1",
                ["CHAN_TYPE_TCP_OP_IP_PORT"] = "25556",
                ["CHAN_TYPE_TCP_OP_USE_7E1"] = "false"
            });

        return true;
    }

    /// <summary>
    /// Always returns true with an IEC 62056-21 preset; the answer timeout is an
    /// hours:minutes:seconds string and the resend count is zero.
    /// </summary>
    public override bool GetDefaultProtocolSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
    {
        settingInfo = new HesLibrarySettingInfo(
            "Default",
            "PROTO_IEC_62056_21",
            _ => "IEC 62056-2002 (CE100)",
            new Dictionary<string, string>
            {
                ["IEC_ADDRESS_DEVICE"] = "1231231",
                ["IEC_TIMEOUT_ANSWER"] = "00:00:15",
                ["IEC_RESEND_COUNT"] = "0",
                ["IEC_PASSWORD_DEVICE"] = "1231231"
            });

        return true;
    }

    /// <inheritdoc />
    public override DeviceSessionData GetDefaultSessionData(DeviceVersion version)
    {
        return new DeviceSessionData
        {
            Timeout = 15
        };
    }
}

/// <summary>
/// Its channel and protocol lists carry the same identifiers that the default settings in Main use.
/// </summary>
public class MainFS : DeviceLibraryFs
{
    public MainFS()
    {
        DeviceClass = DeviceClasses.None;
        Caption = "CE100";
        Description = "CE100";
        Symbol = "AT_DEVICE_LIB_CE_100";
        PanelDevicesImage = GetImage();

        CommChannelsIds = new List<string> { "CHAN_TYPE_TCP" };
        ExchProtocolsIds = new List<string> { "PROTO_IEC_62056_21" };
        DevVersions = GetVersions();
    }

    /// <summary>
    /// Sets one culture on the localizer and on three resource classes, so captions from each
    /// library switch together.
    /// </summary>
    public override void LanguageSet(System.Globalization.CultureInfo culture)
    {
        Main.StringLocalizer.SetCulture(culture);

        CEDlmsMeterCommon.Properties.Resources.Culture = culture;
        SharedResources.Properties.Resources.Culture = culture;
        Libs.CE100.Properties.Resources.Culture = culture;
    }

    /// <summary>
    /// Decodes the embedded icon; the stream and bitmap are disposed on return, after the image has
    /// been built from them.
    /// </summary>
    private SkiaSharp.SKImage GetImage()
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        string resourceName = "Oblatia.AdminTools.Libs.CE100.img.CE100.ico";
        using var stream = assembly.GetManifestResourceStream(resourceName);
        using var bitmap = SkiaSharp.SKBitmap.Decode(stream);
        return SkiaSharp.SKImage.FromBitmap(bitmap);
    }

    /// <summary>
    /// One version only; its required settings join three flags with bitwise OR, and it has no
    /// features.
    /// </summary>
    private List<DeviceVersion> GetVersions()
    {
        return new List<DeviceVersion>
        {
            new DeviceVersion(this)
            {
                Caption = "CE100 (103)",
                ScopDescription = "CE100 (103)",
                Symbol = "CE100 (103)",
                RequiredDeviceSessionSettings = DeviceSessionRequiredSettings.TimeOut | DeviceSessionRequiredSettings.CommPortSettings | DeviceSessionRequiredSettings.PhysicalChannelDeviceType,
                Features = new HashSet<DeviceVersionFeatures>(){
                }
            }
        };
    }
}
