/*
 * Runs the GSM configurator inside the shell. Initialize loads the module models from the JSON
 * folder. Enable adds the utility command and registers one device-library tree extension per
 * library and version pair, both for devices already known and for each newly selected device. The
 * extension's factory, CreateRootNode, builds or reuses a per-device DeviceNodeStorage whose
 * branch holds the connection page and one page per model group. Those pages call
 * ExchangeDelegateMethod, which turns the model into messages, sends them through the meter's
 * channel and writes the replies back into the model. The static state (_instance, GsmModels,
 * DeviceNodeStorages, _IsExecute, SubExchangeStarted) is shared with TreeNodeCreator and the
 * pages.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib.ExtensionPoint;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Commands;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Creators;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DeviceLibExt.Pages;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.DirectTools.CommunicationMethods;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.ExchangeUtil;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.TextCreate;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.Utils;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Shared.i18n;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using PluginResources = Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Properties.Resources;
using UsbResources = Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmUsbModemTools.Properties.Resources;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin
{
    /// <summary>
    /// The GSM configurator plugin: a utility command opens the USB modem window (settings and state
    /// of modules by SMS); every meter gets a "GSM module" branch in its tree whose pages read and
    /// write the module through the meter's channel.
    /// </summary>
    public class Main : PluginBase
    {
        /// <summary>
        /// Passed to TextCreator.GetSmsList as the length limit when a legacy write is split into
        /// several SMS texts.
        /// </summary>
        private const int MaxSmsLengthBase = 240;
        private const int MaxSmsLengthCtrl = 140;
        /// <summary>
        /// Set by each constructor call. The static RemoveAllConfigTreeNode and
        /// LoadDefaultGsmModels reach Shell and Logger through it. While it is null,
        /// RemoveAllConfigTreeNode stops after clearing the branch and a model file that cannot be
        /// read is not logged.
        /// </summary>
        private static Main _instance;
        private readonly ShowGsmModalCommand _showModal;
        /// <summary>
        /// Keyed by (library symbol, version symbol), so each pair is registered with the shell at
        /// most once. Disable removes every entry from the shell and clears the map, which lets a
        /// later Enable register them again.
        /// </summary>
        private readonly Dictionary<(string, string), DeviceLibraryTreeExtensionDescription> _extensions = new();

        public Main(IShell shell, ILogger<Main> logger = null)
        {
            Shell = shell;
            // The cast gives both operands of ?? the common type ILogger. The fallback means
            // Logger is never null, so no caller has to check it.
            Logger = (ILogger)logger ?? NullLogger.Instance;
            _instance = this;
            _showModal = new ShowGsmModalCommand(this);
        }

        public override string Symbol => "GSM_CONFIGURATOR_PLUGIN";

        public override string Name => GetString("PluginName", ResourceSource.Plagin);

        public IShell Shell { get; }

        public ILogger Logger { get; }

        public GsmModalView Modal { get; set; }

        /// <summary>
        /// Read by GetString and by TreeNodeCreator for captions. SetCultureInfo replaces it.
        /// </summary>
        public static CultureInfo CurrentCulture { get; private set; } = CultureInfo.CurrentUICulture;

        public static IKeyValueStore KeyValueStore { get; private set; }

        /// <summary>The module models shipped in ConfigurationFilesDir.</summary>
        public static List<GsmModel> GsmModels { get; } = new();

        public static List<DeviceNodeStorage> DeviceNodeStorages { get; } = new();

        public static string ConfigurationFilesDir { get; set; } = Path.Combine(Path.GetDirectoryName(typeof(Main).Assembly.Location) ?? "", "GsmModels");

        public static ModuleType CurrentModuleType { get; set; } = ModuleType.Nx02;

        /// <summary>
        /// Set by a page's exchange delegate before it calls ExchangeDelegateMethod, and cleared in
        /// that method's finally block.
        /// </summary>
        public static bool SubExchangeStarted { get; set; }

        /// <summary>
        /// True while ExchangeDelegateMethod runs. TreeNodeCreator's delegate skips its exchange
        /// while this is set, so a second page cannot start an exchange over a running one.
        /// </summary>
        public static bool _IsExecute { get; set; }

        /// <summary>Whether a module model of the type is loaded.</summary>
        public Dictionary<ModuleType, bool> IsModuleDataExists =>
            Enum.GetValues<ModuleType>().ToDictionary(x => x, x => GsmModels.Any(m => m.ModulName == DeviceNodeStorage.GetGsmModelName(x)));

        /// <summary>
        /// The list is cleared before it is filled, so calling Initialize again does not duplicate
        /// the models.
        /// </summary>
        public override void Initialize()
        {
            KeyValueStore = Shell.GetKeyValueStore(this);
            GsmModels.Clear();
            GsmModels.AddRange(LoadDefaultGsmModels());
        }

        public override void Enable()
        {
            Shell.Ports.UtilityCommands.AddCommand(_showModal);
            Shell.Core.RootState.PropertyChanged += RootStatePropertyChanged;
            // Not awaited: the listing finishes after Enable returns. It catches its own
            // exceptions, so a failure is only logged.
            _ = ExtendKnownDevicesAsync();
            IsEnabled = true;
        }

        /// <summary>
        /// DeviceNodeStorages is static and is not cleared here, so after a later Enable,
        /// CreateRootNode reuses the stored devices with their pages.
        /// </summary>
        public override void Disable()
        {
            Shell.Ports.UtilityCommands.RemoveCommand(_showModal);
            Shell.Core.RootState.PropertyChanged -= RootStatePropertyChanged;
            foreach (var extension in _extensions.Values)
                Shell.Ports.DeviceLibraryExtensions.RemoveTreeNodeExtension(extension);
            _extensions.Clear();
            IsEnabled = false;
        }

        public override void Destroy()
        {
            // Disable runs only when enabled, so the command removal and the event unsubscription
            // are not done twice.
            if (IsEnabled)
                Disable();
            Modal?.Close();
        }

        public override void SetCultureInfo(CultureInfo culture)
        {
            // A null culture falls back to the UI culture.
            CurrentCulture = culture ?? CultureInfo.CurrentUICulture;
            _showModal.SetCaptions(CurrentCulture);
            Localizer.Instance.Refresh();
        }

        /// <summary>The text of the key in the current culture from the plugin's or the modem tools' strings.</summary>
        public static string GetString(string key, ResourceSource source)
        {
            // The requested source is searched first and the other one second. If neither has the
            // key, the key itself is returned. For example, GetString("PluginName", Plagin) tries
            // the plugin's strings, then the modem tools' strings, then yields "PluginName".
            var first = source == ResourceSource.Plagin ? PluginResources.ResourceManager : UsbResources.ResourceManager;
            var second = source == ResourceSource.Plagin ? UsbResources.ResourceManager : PluginResources.ResourceManager;
            return first.GetString(key, CurrentCulture) ?? second.GetString(key, CurrentCulture) ?? key;
        }

        /// <summary>The shipped model of the module type (the first firmware range).</summary>
        public static GsmModel GetGsmModel(ModuleType type) => GsmModels.FirstOrDefault(x => x.ModulName == DeviceNodeStorage.GetGsmModelName(type));

        /// <summary>
        /// Yields ModuleType.Unknown when no type's model name matches.
        /// </summary>
        public static ModuleType GetTypeFromName(string modulName) =>
            Enum.GetValues<ModuleType>().FirstOrDefault(x => DeviceNodeStorage.GetGsmModelName(x) == modulName, ModuleType.Unknown);

        /// <summary>Reads every model file of ConfigurationFilesDir, each time as new objects.</summary>
        public static List<GsmModel> LoadDefaultGsmModels()
        {
            var models = new List<GsmModel>();
            // A missing folder gives an empty list, not an error.
            if (!Directory.Exists(ConfigurationFilesDir))
                return models;
            // TypeNameHandling.Auto lets $type entries in the JSON choose the concrete classes,
            // such as the IGsmValue implementations.
            var serializer = JsonSerializer.Create(new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
            // Files are sorted by path, so the model order stays the same between runs.
            foreach (var file in Directory.GetFiles(ConfigurationFilesDir, "*.json").OrderBy(x => x))
            {
                try
                {
                    using var reader = new JsonTextReader(File.OpenText(file));
                    if (serializer.Deserialize<GsmModel>(reader) is { } model)
                        models.Add(model);
                }
                catch (JsonException ex)
                {
                    // Only JsonException is caught: one malformed file is skipped and logged, but
                    // other exceptions, such as IO errors, propagate.
                    _instance?.Logger.LogError(ex, "GSM module model {File} is not readable", file);
                }
            }
            return models;
        }

        /// <summary>Puts the connection page at the top of the device's module branch.</summary>
        public void FillMainTreeNode(DeviceNodeStorage node)
        {
            // RemoveAllConfigTreeNode keeps a node with this Symbol, so the connection page
            // survives every rebuild of the branch.
            node.MainTreeNodes.Add(new TreeNode
            {
                Symbol = "GsmConfigurator_GsmConnectPage",
                Caption = GetString("ConnectionSetting", ResourceSource.Plagin),
                IsExternal = true,
                PageObj = new GsmConnectPage(Shell, Logger, this, node)
            });
        }

        /// <summary>
        /// Drops the module pages of the branch and adds those of the current module type and
        /// version, one page for each group of its model.
        /// </summary>
        public static void RemoveAllConfigTreeNode(DeviceNodeStorage node)
        {
            // The nodes are copied to a list first so the collection is not changed while it is
            // being enumerated.
            foreach (var page in node.MainTreeNodes.Where(x => x.Symbol != "GsmConfigurator_GsmConnectPage").ToList())
                node.MainTreeNodes.Remove(page);
            // Clearing the ids makes TreeNodeCreator number the rebuilt pages from 0 again.
            node.CustomPagesIds.Clear();
            var model = node.GetGsmModel(node.CurrentModuleType);
            // Without a model for the current type, the branch keeps only the connection page.
            if (model == null || _instance == null)
                return;
            var versRange = ModuleVers.CreateVersRange(model.FrimwareVersionFrom, model.FrimwareVersionBefore);
            foreach (var group in model.GroupParameters)
                node.MainTreeNodes.Add(TreeNodeCreator.ReturnNode(group, node.CurrentModuleType, _instance.Shell, _instance.Logger, _instance, node, versRange));
        }

        /// <summary>
        /// Reads (or writes the marked parameters of) the current module model through the meter:
        /// the meter's channel is switched to the module's port and the module is asked as by SMS.
        /// </summary>
        public async Task ExchangeDelegateMethod(PageExchangeContext context, CancellationToken token, DeviceNodeStorage node)
        {
            // Set before any check. The outer finally clears it even on an early return or an
            // exception.
            _IsExecute = true;
            try
            {
                var model = node.GetGsmModel(node.CurrentModuleType);
                // Returns quietly when there is no model or when the session's channel is not an
                // IAtNetCommChannel.
                if (model == null || context.Session?.Channel is not IAtNetCommChannel channel)
                    return;
                bool ctrl = model.ProtocolName == "ceGSMctrl";
                bool write = context.DeviceActionType == DeviceActionType.Write;
                var parameters = model.GetParametrs().ToArray();
                // There are four cases. A ceGSMctrl write gets write commands, and a ceGSMctrl
                // read gets read commands for every parameter. A legacy write gets
                // password-prefixed SMS texts split at MaxSmsLengthBase, and a legacy read gets a
                // single read-settings text.
                var messages = ctrl
                    ? write ? TextCreator.GetCommandTextCtrlForWrite(model, parameters) : TextCreator.GetCommandTextCtrl(model, parameters)
                    : write ? TextCreator.GetSmsList(model, node.DevicePassword, MaxSmsLengthBase, false) : [TextCreator.GainTextForReadSetting(node.DevicePassword)];
                // With nothing to send, the channel is never opened.
                if (messages.Count == 0)
                    return;
                var settings = new DirectSettings { Channel = channel, DirectPort = node.DeviceComPort, MekPassword = node.MekPassword };
                DirectMessagingBase messaging = ctrl ? new DirectMessagingCtrl(settings, Logger) : new DirectMessaging(settings, Logger);
                var parser = node.GetCurrentParser();
                // Runs for each reply. ceGSMctrl replies are written into the model and always
                // count as success. A legacy read reply that starts with "01" fills the model. The
                // result then comes from the device's parser, or is success when there is no
                // parser.
                messaging.OnOnceSendMessage += (phoneNumber, responce, platform) =>
                {
                    if (ctrl)
                    {
                        if (write)
                            TextCreator.GetResultWriteCommand_GSMctrl(model, responce);
                        else
                            TextCreator.SetTextFromModule_GSMctrl(model, responce, Logger);
                        return MessagingResult.Success();
                    }
                    if (!write && responce.StartsWith("01"))
                        TextCreator.SetTextFromSms(model, responce);
                    return parser?.ParseResponce(responce, null) ?? MessagingResult.Success();
                };
                var open = await messaging.Open(token);
                // Fail throws, so a failed Open ends here and Send is not reached. Close is called
                // only once Open has succeeded.
                if (open.Result != Results.Success)
                    Fail(open.Message);
                try
                {
                    // The model's first platform is used, or the default when the model lists
                    // none.
                    var res = await messaging.Send(messages, model.Platforms.FirstOrDefault(), token, null);
                    if (res.Result != Results.Success)
                        Fail(res.Message);
                }
                finally
                {
                    // Runs even when Fail throws, so the opened connection is always closed.
                    await messaging.Close(token);
                }
            }
            finally
            {
                _IsExecute = false;
                SubExchangeStarted = false;
            }
        }

        /// <summary>A module error fails the page's exchange (the job) and shows in the status bar, as a device page's error does.</summary>
        private void Fail(string message)
        {
            // The message goes to the status bar before the throw. The exception then passes
            // through ExchangeDelegateMethod to the page's exchange delegate.
            Shell.SetStatusBarMessage(message, MessageType.Error);
            throw new InvalidOperationException(message);
        }

        private async Task ExtendKnownDevicesAsync()
        {
            try
            {
                var devices = await Shell.Core.List<AtNetDevice>();
                // A null result is treated as no devices.
                foreach (var device in devices.Result ?? [])
                    Extend(device);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "GSM configurator: devices not listed");
            }
        }

        private void RootStatePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of SelectedDevice to an AtNetDevice extends anything.
            if (e.PropertyName == nameof(AtApplicationState.SelectedDevice) && Shell.Core.RootState.SelectedDevice is AtNetDevice device)
                Extend(device);
        }

        /// <summary>Adds the module branch to the devices of the device's library version.</summary>
        private void Extend(AtNetDevice device)
        {
            var version = device?.Data?.DeviceVersion;
            // Devices without a library version or library cannot be keyed, so they are skipped.
            if (version?.DeviceLibrary == null)
                return;
            var key = (version.DeviceLibrary.Symbol, version.Symbol);
            if (_extensions.ContainsKey(key))
                return;
            var extension = new DeviceLibraryTreeExtensionDescription
            {
                DeviceLibraryId = key.Item1,
                DeviceLibraryVersion = key.Item2,
                Source = this,
                ExtensionPoint = DevicesLibExtensionPoint.CommunicationModule,
                RootNodeFactory = (deviceId, atDevice, runtime) => CreateRootNode(deviceId, key.Item1, key.Item2, version.Caption)
            };
            _extensions[key] = extension;
            Shell.Ports.DeviceLibraryExtensions.ExtendDeviceNodesTree(extension);
        }

        /// <summary>The module branch of one device: the connection page and the module pages.</summary>
        public TreeNode CreateRootNode(string deviceId, string libraryId, string libraryVersion, string caption)
        {
            // The storage is found by device id. An existing one is returned with its pages
            // intact, so its module choice and pages are not rebuilt on later calls.
            var node = DeviceNodeStorages.FirstOrDefault(x => x.GUID == deviceId);
            if (node == null)
            {
                node = new DeviceNodeStorage(libraryId, libraryVersion, caption, deviceId, this, Shell);
                DeviceNodeStorages.Add(node);
                node.RefillGsmModels();
                // RefillGsmModels brings back only the models saved for this device; the others
                // start from the shipped ones.
                foreach (var model in LoadDefaultGsmModels().Where(x => !node.GsmModels.Any(m => m.ModulName == x.ModulName
                             && m.FrimwareVersionFrom == x.FrimwareVersionFrom && m.FrimwareVersionBefore == x.FrimwareVersionBefore)))
                    node.GsmModels.Add(model);
                // Builds the module pages for the storage's current module type, after its model
                // list is complete.
                RemoveAllConfigTreeNode(node);
            }
            // A new root node is made on each call. Its TreeNodes is given node.MainTreeNodes.
            return new TreeNode
            {
                Symbol = "GsmConfigurator_RootNode",
                Caption = GetString("GsmModule", ResourceSource.Plagin),
                IsExternal = true,
                TreeNodes = node.MainTreeNodes
            };
        }
    }
}
