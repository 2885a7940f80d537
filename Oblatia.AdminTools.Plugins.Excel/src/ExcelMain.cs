using System.Globalization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Notifications;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.AdminTools.Plugins.Excel.Language;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Plugins.Excel;

/// <summary>
/// The Excel plugin: saving a device tree node's pages (all or the marked ones) and all the tabs
/// of a device to .xlsx files.
/// </summary>
public class ExcelMain : PluginBase
{
  private const string NotificationTypeMessage = "NT_MESSAGE";
  /// <summary>
  /// Lets the static NotificationSend reach the publisher. Each new ExcelMain replaces it.
  /// </summary>
  private static ExcelMain? _instance;
  private readonly CommandPageSaveToExcel _saveAll;
  private readonly CommandPageSaveToExcel _saveSelected;
  private readonly CommandDeviceTabsSaveToExcel _saveDeviceTabs;
  private NotificationPublisher? _publisher;

  public ExcelMain(IShell shell, ILogger<ExcelMain>? logger = null)
  {
    Shell = shell;
    Logger = (ILogger?)logger ?? NullLogger.Instance;
    _instance = this;
    // Main.Shell and Main.Core are static and reset on every construction. AtCore gets no service
    // provider here, so its library, channel and protocol lists come back empty.
    Main.Shell = shell;
    Main.Core = new AtCore(shell.Core);
    _saveAll = new CommandPageSaveToExcel(this, PageSaveToExcelTypes.SaveAll);
    _saveSelected = new CommandPageSaveToExcel(this, PageSaveToExcelTypes.SaveSelected);
    _saveDeviceTabs = new CommandDeviceTabsSaveToExcel(this, PageSaveToExcelTypes.All);
  }

  public override string Symbol => "EXCEL_PLUGIN";

  public override string Name => Resources.PluginName;

  public IShell Shell { get; }

  public ILogger Logger { get; }

  /// <summary>
  /// Registration is not awaited. Until it finishes, _publisher is null and NotificationSend
  /// publishes nothing.
  /// </summary>
  public override void Initialize() => _ = RegisterPublisher();

  public override void Enable()
  {
    Shell.Ports.TreeNodeTopLevelCommands.AddCommand(_saveAll);
    Shell.Ports.TreeNodeTopLevelCommands.AddCommand(_saveSelected);
    Shell.Ports.NetDeviceCommands.AddCommand(_saveDeviceTabs);
    IsEnabled = true;
  }

  public override void Disable()
  {
    Shell.Ports.TreeNodeTopLevelCommands.RemoveCommand(_saveAll);
    Shell.Ports.TreeNodeTopLevelCommands.RemoveCommand(_saveSelected);
    Shell.Ports.NetDeviceCommands.RemoveCommand(_saveDeviceTabs);
    IsEnabled = false;
  }

  public override void Destroy()
  {
    // Commands are removed only if Enable added them, as tracked by IsEnabled.
    if (IsEnabled)
      Disable();
  }

  public override void SetCultureInfo(CultureInfo culture)
  {
    Resources.Culture = culture;
    // The publisher may not be registered yet. In that case only the resources and command
    // captions change.
    _publisher?.Localizer.SetCulture(culture);
    _saveAll.SetCaptions();
    _saveSelected.SetCaptions();
    _saveDeviceTabs.SetCaptions();
  }

  /// <summary>A notification to the user (e.g. the results of an import).</summary>
  public static void NotificationSend(string title, string message) =>
    _ = _instance?._publisher?.Publish(NotificationTypeMessage, new NotificationContentBuilder()
      .ConfigureTitle(x => x.Text = title)
      .ConfigureBody(x => x.Content = new NotificationTextContentElement { Text = message })
      .Build());

  private async Task RegisterPublisher()
  {
    try
    {
      var response = await Shell.Core.Send<NotificationPublisherRegistrationRequest, NotificationPublisherRegistrationResponse>(
        new NotificationPublisherRegistrationRequest(Symbol, new StringLocalizer(Resources.ResourceManager), new NotificationCommandsRegistry()));
      // A response without a publisher leaves notifications off and raises no error.
      if (response.Publisher is not { } publisher)
        return;
      publisher.NameKey = nameof(Resources.NotificationsPublisherName);
      await publisher.DefineNotificationType(NotificationTypeMessage, MessageType.Information, nameof(Resources.NotificationType_Message));
      // Set only after the type is defined, so NotificationSend never publishes an undefined type.
      _publisher = publisher;
    }
    catch (Exception ex)
    {
      // Failures are logged, not thrown, since nothing awaits this task.
      Logger.LogError(ex, "Excel plugin: notifications are not registered");
    }
  }
}
