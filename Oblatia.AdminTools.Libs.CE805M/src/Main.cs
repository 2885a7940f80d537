/*
 * Registers the CE805M UI library with the Admin Tools core. The constructor stores the client in
 * a static field and registers confirmation dialogs. The overrides supply the protocol map, device
 * factory, default session data, and default RS232 and BiSync settings. A static composite
 * localizer, reached through GetString, serves strings from the shared DLMS meter resources and
 * this library's resources. Send forwards requests through the most recently stored client.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Dialogs;
using Oblatia.AdminTools.Libs.CE805M.Common;
using Oblatia.AdminTools.Libs.CE805M.Properties;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.SharedResources.Properties;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models;

namespace Oblatia.AdminTools.Libs.CE805M;

/// <summary>
/// UI-библиотека устройства CE805M
/// </summary>
public sealed class Main : CELibraryUIBase
{
    private record DialogInfo(string symbol, bool askAlways);
    private static readonly IEnumerable<DialogInfo> Dialogs =
    [
        new DialogInfo("USPD805m.Dialogs.ApplyConfiguration", askAlways: true)
    ];
    /// <summary>
    /// Static, so GetString and the parameter classes can localize without holding a Main instance.
    /// </summary>
    internal static StringLocalizerComposite StringLocalizer = new StringLocalizerComposite([
        Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties.Resources.ResourceManager, Oblatia.AdminTools.Libs.CE805M.Properties.Resources.ResourceManager
    ]);
    /// <summary>
    /// Each constructor call overwrites this, so Send uses the client of the last Main created and
    /// does nothing before any Main exists.
    /// </summary>
    private static ICoreClient? _client = null;

    /// <inheritdoc/>
    public Main(ICoreClient client) : base(new CELibraryUIContext(client))
    {
        _client = client;
        foreach (var dialogInfo in Dialogs)
        {
            // Resource keys derive from the symbol: for "USPD805m.Dialogs.ApplyConfiguration" the
            // title key is "USPD805m.Dialogs.ApplyConfiguration.Title", with matching
            // .SettingsTitle and .Body keys.
            DialogsRegistry.RegisterDialog(new ConfirmationDialogDescriptor(dialogInfo.symbol, dialogInfo.symbol + ".SettingsTitle", dialogInfo.symbol + ".Title", dialogInfo.symbol + ".Body", StringLocalizer, dialogInfo.askAlways));
        }

        // Dialogs from DialogsConfig are registered after the built-in list and use the same
        // localizer.
        foreach (var dialog in new DialogsConfig(StringLocalizer).Dialogs())
        {
            DialogsRegistry.RegisterDialog(dialog);
        }
    }

    /// <summary>
    /// Получение описания
    /// </summary>
    public override AtDeviceDescription? GetDeviceDescription(DeviceVersion version)
    {
        return null;
    }

    /// <summary>
    /// Отправить сообщение в ядро Admin Tools
    /// </summary>
    /// <param name="e">Сообщение</param>
    public static async Task Send<TRequest>(TRequest e) where TRequest : IRequest
    {
        if (_client != null)
        {
            try
            {
                await _client.Send(e);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Получить строку из ресурсов по ключу
    /// </summary>
    public static string GetString(string key)
    {
        return StringLocalizer[key];
    }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override string GetProtocolMap(DeviceVersion version)
    {
        // The protocol map is fixed and does not depend on the version argument.
        return "PROTO_MAP_BISYNC_CE805M_V4.16";
    }

    /// <summary>
    /// Создать устройство
    /// </summary>
    public override AtUILibraryDevice CreateDevice(DeviceVersion version, Runtime runtime)
    {
        // Device construction is delegated to Utils.CreateDevice with the same version and
        // runtime.
        return Utils.CreateDevice(version, runtime);
    }

    /// <inheritdoc />
    public override string Name => GetString("LibName");
    /// <inheritdoc />
    public override string Description => GetString("LibDescription");
    /// <inheritdoc />
    public override byte[]? LibraryIcon => null;


    /// <inheritdoc />
    public override string Symbol { get; } = "DL_UI_CE805M";
    /// <inheritdoc />
    public override string HesDeviceLibSymbol { get; } = "DL_CE_805M";
    /// <inheritdoc />
    public override CeVersion Version { get; } = new CeVersion(1, 0, 0);
    /// <inheritdoc />
    public override DeviceLibraryFs DeviceLibraryFs { get; } = new MainFs();

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override DeviceSessionData GetDefaultSessionData(DeviceVersion version)
    {
        // The empty credentials here match the empty BISYNC_PASSWORD and BISYNC_USER_NAME protocol
        // defaults below.
        return new DeviceSessionData
        {
            Timeout = 120,
            Password = "",
            UserName = ""
        };
    }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override bool GetDefaultChannelSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
    {
        // Serial channel defaults ignore the version; every value is a string keyed by setting
        // name, and the label lambda ignores its argument.
        settingInfo = new
        (
            "Default",
            "CHAN_TYPE_RS232",
            _ => "RS232 (CE805M)",
            new Dictionary<string, string>
            {
                ["PortName"] = "COM1",
                ["BaudRate"] = "115200",
                ["DataBits"] = "8",
                ["Parity"] = "None",
                ["StopBits"] = "One",
                ["ParityReplace"] = "0",
                ["ReadTimeOut"] = "1000",
                ["WriteTimeOut"] = "30000",
            }
        );

        // Returns true unconditionally, so settingInfo is always assigned.
        return true;
    }

    /// <summary>
    /// <inheritdoc/>
    /// </summary>
    public override bool GetDefaultProtocolSettings(DeviceVersion version, out HesLibrarySettingInfo settingInfo)
    {

        // The PROTO_BISYNC protocol type matches the BiSync protocol map returned by
        // GetProtocolMap; the version argument is not used.
        settingInfo = new
        (
            "Default",
            "PROTO_BISYNC",
            _ => "BiSync (CE805M)",
            new Dictionary<string, string>
            {
                ["BISYNC_WAIT_TIME"] = "10000",
                ["BISYNC_RESEND_COUNT"] = "1",
                ["BISYNC_PACKET_SIZE"] = "250",
                ["BISYNC_PASSWORD"] = "",
                ["BISYNC_USER_NAME"] = "",

            }
        );
        return true;
    }
}
