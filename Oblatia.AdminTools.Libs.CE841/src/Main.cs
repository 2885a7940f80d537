/*
 * Main is the library entry point the host calls for names, symbols, version, the file-system
 * descriptor and default session, channel and protocol settings. It creates device objects through
 * Utils. Main holds a static localizer shared by the device classes and MainFs. It also keeps a
 * static core client used for fire-and-forget sends. Send does nothing until some Main has been
 * constructed, because only the constructor fills that client field.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using ResourcesCE841 = Oblatia.AdminTools.Libs.CE841.Properties.Resources;

namespace Oblatia.AdminTools.Libs.CE841;

//Main app class
public sealed class Main : CELibraryUIBase
{

    #region AtUILibrary

    /// <summary>
    /// Name and Description are looked up through the composite localizer on every read, so they
    /// follow whatever culture MainFs.LanguageSet last applied.
    /// </summary>
    public override string Name => GetString("LibName");
    public override string Description => GetString("LibDescription");
    public override string Symbol { get; } = "DL_UI_CE841";
    public override string HesDeviceLibSymbol { get; } = "DL_CE_841";
    public override CeVersion Version { get; } = new(1, 1, 0);

    public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFs();

    public override byte[] LibraryIcon => null;

    /// <summary>
    /// The version argument does not affect the result; every version gets the same protocol map
    /// identifier.
    /// </summary>
    public override string GetProtocolMap(DeviceVersion version)
    {
        return "PROTO_MAP_CE841_V1";
    }

    public override Oblatia.AdminTools.DataModel.Common.UILib.AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
    {
        return Utils.CreateDevice(version, runtime);
    }

    /// <summary>
    /// TimeSpan.FromSeconds(120).TotalSeconds yields 120.0, and the cast makes it 120, so the
    /// timeout is expressed in seconds.
    /// </summary>
    public override DeviceSessionData GetDefaultSessionData(DeviceVersion version)
    {
        return new DeviceSessionData
        {
            Timeout = (int)TimeSpan.FromSeconds(120).TotalSeconds
        };
    }

    /// <summary>
    /// Defaults to RS232 on COM1 at 9600 baud, 8 data bits, even parity and one stop bit. All
    /// values are stored as strings, and the method always reports success.
    /// </summary>
    public override bool GetDefaultChannelSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
    {
        settingInfo = new HesLibrarySettingInfo("Default",
            "CHAN_TYPE_RS232",
            _ => "RS232 (CE841)",
            new Dictionary<string, string>
            {
                { "PortName", "COM1" },
                { "BaudRate", "9600" },
                { "DataBits", "8" },
                { "Parity", "Even" },
                { "StopBits", "One" },
                { "ReadTimeOut", "1000"},
                { "WriteTimeOut", "30000"},
            });

        return true;
    }

    /// <summary>
    /// TimeSpan.ToString formats the waits as "00:00:30" and "00:01:30". With a resend count of
    /// "0", no resends are configured.
    /// </summary>
    public override bool GetDefaultProtocolSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
    {
        settingInfo = new HesLibrarySettingInfo("Default",
            "PROTO_CCO_376.2",
            _ => "CCO 376.2 (CE841)",
            new Dictionary<string, string>
            {
                { "CCO_RESEND_COUNT", "0" },
                { "CCO_WAIT_TIME", TimeSpan.FromSeconds(30).ToString() },
                { "CCO_FORWARD_DATA_WAIT_TIME", TimeSpan.FromSeconds(90).ToString() },
            });

        return true;
    }

    #endregion AtUILibrary

    /// <summary>
    /// Static, so every device object and MainFs share one instance and one culture. It combines
    /// the shared meter resources with the CE841 resources.
    /// </summary>
    internal static StringLocalizerComposite StringLocalizer = new StringLocalizerComposite(
        new[]
        {
            Resources.ResourceManager,
            ResourcesCE841.ResourceManager,
        }, null);

    /// <summary>
    /// Each Main constructor overwrites this static field, so a later instance replaces the client
    /// of an earlier one.
    /// </summary>
    private static ICoreClient _eventHub = null;

    public static string GetString(string key)
    {
        return StringLocalizer[key];
    }

    /// <summary>
    /// Sends with no cancellation token. Any exception from the hub is swallowed, so callers never
    /// learn whether the send failed.
    /// </summary>
    public static async Task Send<TRequest>(TRequest e) where TRequest : IRequest
    {
        if (_eventHub != null)
        {
            try
            {
                await _eventHub.Send(e, default(CancellationToken));
            }
            catch (Exception)
            {
            }
        }
    }

    #region Constructors and Destructors

    public Main(ICoreClient client) : base(new CELibraryUIContext(client))
    {
        _eventHub = client;
    }

    #endregion

}
