using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO.Ports;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels
{
    /// <summary>
    /// What the USB modem window shares between its pages: the modem port, the module password, the
    /// module models and the chosen one, the subscribers, the status line and the running exchange.
    /// With the store in use, the port, password, chosen module and edited models are kept.
    /// </summary>
    public partial class SettingsViewModel : ObservableValidator
    {
        /// <summary>Store keys under which the module pages save their edited models.</summary>
        private static readonly (string ModulName, string From, string Key)[] SavedModelKeys =
        [
            ("GSM 2G + 4G", null, "usbGx04Model"), ("GSM 2G + 4G", "2.20", "usbGx04_2_20_Model"),
            ("GSM 2G", null, "usbGx01Model"), ("ceGSMCtrl", null, "usbNx02CeGsmCtrlModel")
        ];

        [ObservableProperty] private StatusPanelViewModel status = new();
        [ObservableProperty] private ObservableCollection<ModuleModel> moduleModels = [];
        [ObservableProperty] private GsmModel currentModuleModel;
        [ObservableProperty] private bool inProgress;
        [ObservableProperty] private SubscribersViewModel subscribers = new();
        [ObservableProperty] private int selectedTabIndex;
        [ObservableProperty] private ObservableCollection<ComboBoxItem> ports = [];
        [ObservableProperty] private string comPort;
        [ObservableProperty] private int baudRate = 115200;
        [ObservableProperty] private bool isConnSettingsExpanded = true;

        [ObservableProperty]
        [NotifyDataErrorInfo]
        [Required]
        [MinLength(1)]
        [MaxLength(16)]
        private string password = "12345678";

        public SettingsViewModel(bool storeUsed, ILogger logger)
        {
            IsStoreUsed = storeUsed;
            Logger = logger;
            foreach (var group in Main.LoadDefaultGsmModels().GroupBy(x => x.ModulName))
            {
                // Ordering by firmware version makes the oldest model the main one and the later
                // ones its additional versions. FrimwareVersionFrom must parse as a Version, or
                // this throws.
                var models = group.OrderBy(x => new Version(x.FrimwareVersionFrom)).Select(LoadSaved).ToList();
                // models[0] always exists, because a group is never empty.
                ModuleModels.Add(new ModuleModel { GsmModel = models[0], AdditionalVersionsModels = models.Skip(1).ToList() });
            }
            string selected = null;
            // Saved values are read only when the store is in use. A baud rate that does not parse
            // keeps 115200, and a missing password keeps the default.
            if (storeUsed && Main.KeyValueStore != null)
            {
                selected = Main.KeyValueStore.Load("UsbModuleSelected");
                ComPort = Main.KeyValueStore.Load("UsbComPort");
                if (int.TryParse(Main.KeyValueStore.Load("UsbBaudRate"), out var baud))
                    BaudRate = baud;
                Password = Main.KeyValueStore.Load("UsbModulePassword") ?? Password;
            }
            // Falls back to the first module when the saved name matches none. With no modules at
            // all, the current model is null.
            CurrentModuleModel = (ModuleModels.FirstOrDefault(x => x.ModulName == selected) ?? ModuleModels.FirstOrDefault())?.GsmModel;
            UpdateSerialPorts();
        }

        public ILogger Logger { get; }

        public bool IsStoreUsed { get; }

        public CancellationTokenSource Cts { get; set; } = new();

        public IEnumerable<int> BaudRates { get; } = [9600, 19200, 38400, 57600, 115200];

        public string TogglePanelSettingsToolTip => Main.GetString(IsConnSettingsExpanded ? "Lang_Hide" : "Lang_Show", ResourceSource.UsbGsmTools);

        /// <summary>The module entry of the current model; choosing one makes its model current.</summary>
        public ModuleModel SelectedModule
        {
            get => ModuleModels.FirstOrDefault(x => x.GsmModel == CurrentModuleModel);
            set
            {
                if (value != null)
                    CurrentModuleModel = value.GsmModel;
            }
        }

        partial void OnCurrentModuleModelChanged(GsmModel value) => OnPropertyChanged(nameof(SelectedModule));

        partial void OnIsConnSettingsExpandedChanged(bool value) => OnPropertyChanged(nameof(TogglePanelSettingsToolTip));

        /// <summary>
        /// Each change is written to the store at once; Save drops null values and does nothing
        /// when the store is not in use.
        /// </summary>
        partial void OnComPortChanged(string value) => Save("UsbComPort", value);

        partial void OnBaudRateChanged(int value) => Save("UsbBaudRate", value.ToString());

        partial void OnPasswordChanged(string value) => Save("UsbModulePassword", value);

        [RelayCommand]
        public void ToggleExpandConnSettings() => IsConnSettingsExpanded = !IsConnSettingsExpanded;

        /// <summary>
        /// The serial ports of the system, and pseudo-terminals (a modem reached through one has no
        /// entry in the port list); the chosen port stays in the list.
        /// </summary>
        public void UpdateSerialPorts()
        {
            var names = SerialPort.GetPortNames().ToList();
            if (Directory.Exists("/dev/pts"))
                names.AddRange(Directory.GetFiles("/dev/pts").Where(x => x.Substring(9).All(char.IsDigit)).OrderBy(x => x.Length).ThenBy(x => x));
            if (!string.IsNullOrEmpty(ComPort) && !names.Contains(ComPort))
                names.Add(ComPort);
            // The chosen port is kept aside and set again after Ports is replaced, so it survives
            // the new item list.
            var port = ComPort;
            Ports = new(names.Distinct().Select(x => new ComboBoxItem { Key = x, Name = x }));
            ComPort = port;
        }

        /// <summary>Clears the send flags of the current module's models before a page sets them again.</summary>
        public void ResetModelSelection()
        {
            var entry = ModuleModels.FirstOrDefault(x => x.GsmModel == CurrentModuleModel);
            // Clears the main model and every additional version of the same module; null models
            // are skipped.
            foreach (var model in new[] { CurrentModuleModel }.Concat(entry?.AdditionalVersionsModels ?? []))
            {
                foreach (var parameter in model?.GetParametrs() ?? [])
                    parameter.Send = false;
            }
        }

        private GsmModel LoadSaved(GsmModel model)
        {
            if (!IsStoreUsed || Main.KeyValueStore == null)
                return model;
            // A key with a null From matches only the module's 0.0 model, and a key with a From
            // matches only that firmware version. For example, GSM 2G + 4G at 2.20 uses
            // usbGx04_2_20_Model and at 0.0 uses usbGx04Model.
            var key = SavedModelKeys.FirstOrDefault(x => x.ModulName == model.ModulName && (x.From ?? model.FrimwareVersionFrom) == model.FrimwareVersionFrom
                && (x.From != null || model.FrimwareVersionFrom == "0.0")).Key;
            var json = key == null ? null : Main.KeyValueStore.Load(key);
            if (json == null)
                return model;
            try
            {
                var saved = JsonConvert.DeserializeObject<GsmModel>(json, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
                // A saved model replaces the default only if it is for the same module and
                // firmware version and is not older. Otherwise, or when the JSON does not parse,
                // the default is kept.
                return saved != null && saved.ModulName == model.ModulName && saved.Version >= model.Version
                    && saved.FrimwareVersionFrom == model.FrimwareVersionFrom ? saved : model;
            }
            catch (JsonException)
            {
                return model;
            }
        }

        private void Save(string key, string value)
        {
            if (IsStoreUsed && value != null)
                Main.KeyValueStore?.Save(key, value);
        }
    }
}
