using System.Collections.ObjectModel;
using AdminTools.Common.Overlay;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Plugins.PushListener.Models;
using Oblatia.AdminTools.Plugins.PushListener.Shared;

namespace Oblatia.AdminTools.Plugins.PushListener.ViewModels
{
    /// <summary>
    /// The server settings form: connection type, port, inactivity timeout (TCP) and hex messages,
    /// kept in the plugin's store; saving tells the server button, closing hides the overlay.
    /// </summary>
    public partial class SettingsViewModel : ObservableObject
    {
        /// <summary>
        /// Store keys; renaming one makes saved settings unreadable, and the form falls back to the
        /// defaults.
        /// </summary>
        private const string PortKey = "portSettingsModel";
        private const string TimeoutKey = "timeoutSettingsModel";
        private const string ConnectionTypeKey = "connectionTypeSettingsModel";
        private const string HexMessageKey = "isHexMessageSettingsModel";
        private readonly OverlayManager _overlayManager;
        private readonly PushListenerServerControlViewModel _control;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsUdpConnection))]
        private ItemModel? _selectedItem;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsSaveButtonEnabled))]
        private string? _portSettings;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsSaveButtonEnabled))]
        private string? _timeOutSettings;

        [ObservableProperty]
        private bool _isHexMessages;

        public SettingsViewModel(OverlayManager overlayManager, PushListenerServerControlViewModel control)
        {
            _overlayManager = overlayManager;
            _control = control;
            var defaults = new ServerSettings();
            var store = Main.KeyValueStore;
            var type = store.Load(ConnectionTypeKey) ?? defaults.connectionType;
            // A stored name matching no item falls back to the first, TCP.
            _selectedItem = AvailableItems.FirstOrDefault(x => x.Name == type) ?? AvailableItems[0];
            _portSettings = store.Load(PortKey) ?? defaults.port.ToString();
            _timeOutSettings = store.Load(TimeoutKey) ?? defaults.timeout.ToString();
            // A missing or unparsable stored flag takes the default.
            _isHexMessages = bool.TryParse(store.Load(HexMessageKey), out var hex) ? hex : defaults.isHexMessage;
        }

        /// <summary>
        /// Ids are the PushListenerServerType values that IsUdpConnection tests; the store keeps
        /// the Name.
        /// </summary>
        public ObservableCollection<ItemModel> AvailableItems { get; } =
        [
            new() { Id = (int)PushListenerServerType.Tcp, Name = "TCP" },
            new() { Id = (int)PushListenerServerType.Udp, Name = "UDP" }
        ];

        public string ModalWindowHeader => Localizer.GetString("PushMessageServerSettings");
        public string ConnectionTypeLabel => Localizer.GetString("ConnectionType");
        public string PortLabel => Localizer.GetString("Port");
        public string TimeoutLabel => Localizer.GetString("Timeout");
        public string HexMessageLabel => Localizer.GetString("HexMessages");
        public string EnterDataPlaceholder => Localizer.GetString("EnterData");
        public string SaveButtonName => Localizer.GetString("Save");
        public string CancelButtonName => Localizer.GetString("Cancel");

        public bool IsUdpConnection => SelectedItem?.Id == (int)PushListenerServerType.Udp;

        public string? ValidationPortSettingsError =>
            int.TryParse(PortSettings, out var port) && port is > 0 and <= 65535 ? null : Localizer.GetString("PortValidationError");

        /// <summary>
        /// UDP has no inactivity timeout, so any timeout text passes under it.
        /// </summary>
        public string? ValidationTimeoutSettingsError =>
            IsUdpConnection || int.TryParse(TimeOutSettings, out var timeout) && timeout > 0 ? null : Localizer.GetString("TimeoutValidationError");

        public bool IsSaveButtonEnabled => ValidationPortSettingsError == null && ValidationTimeoutSettingsError == null;

        partial void OnPortSettingsChanged(string? value) => OnPropertyChanged(nameof(ValidationPortSettingsError));

        partial void OnTimeOutSettingsChanged(string? value) => OnPropertyChanged(nameof(ValidationTimeoutSettingsError));

        /// <summary>
        /// The type decides whether the timeout is checked, so both the error and the save state
        /// are raised again.
        /// </summary>
        partial void OnSelectedItemChanged(ItemModel? value)
        {
            OnPropertyChanged(nameof(ValidationTimeoutSettingsError));
            OnPropertyChanged(nameof(IsSaveButtonEnabled));
        }

        [RelayCommand]
        private void Save()
        {
            // The command has no CanExecute, so invalid input is refused here as well.
            if (!IsSaveButtonEnabled)
                return;
            var store = Main.KeyValueStore;
            store.Save(ConnectionTypeKey, SelectedItem?.Name ?? "TCP");
            // Parsing and printing again stores the number plainly, e.g. " 0080" as "80".
            store.Save(PortKey, int.Parse(PortSettings!).ToString());
            // Under UDP the timeout field is unchecked, so the stored timeout is left as it was.
            if (!IsUdpConnection)
                store.Save(TimeoutKey, int.Parse(TimeOutSettings!).ToString());
            store.Save(HexMessageKey, IsHexMessages.ToString());
            // The server button is told only after every value is stored.
            _control.OnSettingsChanged();
            _overlayManager.Hide();
        }

        [RelayCommand]
        private void Close() => _overlayManager.Hide();
    }
}
