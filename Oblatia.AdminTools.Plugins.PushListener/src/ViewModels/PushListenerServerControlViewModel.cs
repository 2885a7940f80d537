/*
 * Drives a push listener server from the UI: the toggle command creates a server service through
 * the factory and starts it, or stops and discards the running one. The shared _serverService
 * reference is the only source of Status, so every state change re-raises Status and resets
 * IsServerRunning from it. Port and protocol shown in the UI are read from the plugin's key-value
 * store, falling back to defaults. They are refreshed on a language change and in
 * OnSettingsChanged; the settings overlay's view model receives this instance.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Media;
using AdminTools.Common.Overlay;
using AdminTools.Common.Utils;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Oblatia.AdminTools.Plugins.PushListener.Models;
using Oblatia.AdminTools.Plugins.PushListener.Services;
using Oblatia.AdminTools.Plugins.PushListener.Shared;
using Oblatia.AdminTools.PluginSDK.Abstractions;

namespace Oblatia.AdminTools.Plugins.PushListener.ViewModels
{
    public partial class PushListenerServerControlViewModel : ObservableObject
    {
        /// <summary>
        /// Setting this also raises change notifications for Status and StatusText, which both
        /// depend on the running state.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(Status))]
        [NotifyPropertyChangedFor(nameof(StatusText))]
        public bool _isServerRunning;
        [ObservableProperty]
        private string _contextItemStatusServer = Localizer.GetString("StartPushMessageServer");
        [ObservableProperty]
        private string _contextItemSettings = Localizer.GetString("PushMessageServerSettings");
        [ObservableProperty]
        private string _port = Localizer.GetString("Port");
        [ObservableProperty]
        private string _protocol = Localizer.GetString("Protocol");
        [ObservableProperty]
        private string _currentPort;
        [ObservableProperty]
        private string _currentProtocol;
        /// <summary>
        /// Passed unchanged to every server the factory creates.
        /// </summary>
        private Oblatia.Hes.Exchanger.Core.Abstractions.Runtime _runtime;

        /// <summary>
        /// Null whenever no server exists; Status then falls back to Stopped.
        /// </summary>
        private IPushListenerServerService _serverService;
        private readonly IShell _shell;
        private ServerSettings settings = new ServerSettings();
        private PushListenerServerInfo _serverInfo = new()
        {
            Type = PushListenerServerType.Tcp
        };

        public string StatusText => IsServerRunning
            ? Localizer.GetString("PushMessageServerHasBeenLaunched")
            : Localizer.GetString("PushMessageServerStopped");

        public string FullPortName => $"{Port}: {CurrentPort}";
        public string FullProtocolName => $"{Protocol}: {CurrentProtocol}";
        /// <summary>
        /// Reads the live service status, so it has no backing field and needs explicit
        /// OnPropertyChanged calls after each start or stop.
        /// </summary>
        public PushListenerServerStatus Status => _serverService?.Status ?? PushListenerServerStatus.Stopped;

        public IAsyncRelayCommand ToggleServerCommand { get; }
        public ICommand OpenSettingsCommand { get; }
        public IAsyncRelayCommand StopServerCommand { get; }

        public PushListenerServerControlViewModel(IShell shell, Oblatia.Hes.Exchanger.Core.Abstractions.Runtime runtime)
        {
            ToggleServerCommand = new AsyncRelayCommand(ToggleServerAsync);
            OpenSettingsCommand = new RelayCommand(OpenSettingsAsync);
            StopServerCommand = new AsyncRelayCommand(StopServerAsync);
            // Relabels all localized captions and re-reads the stored port and protocol so the
            // composed labels stay consistent with the new language.
            Localizer.LanguageChanged += (s, e) =>
            {
                ContextItemSettings = Localizer.GetString("PushMessageServerSettings");
                ContextItemStatusServer = Localizer.GetString("StartPushMessageServer");
                Port = Localizer.GetString("Port");
                Protocol = Localizer.GetString("Protocol");
                CurrentPort = GetCurrentPort();
                CurrentProtocol = GetConnectionType().ToString();
            };

            _shell = shell;
            _runtime = runtime;
        }

        private async Task ToggleServerAsync()
        {
            // A stopped service is never restarted; a fresh one is built so the protocol currently
            // chosen in settings takes effect.
            if (_serverService == null || _serverService.Status == PushListenerServerStatus.Stopped)
            {
                var type = GetConnectionType();
                
                _serverService = PushListenerServerServiceFactory.CreateServer(type, _serverInfo, _shell, _runtime);
                await _serverService.StartAsync();
            }
            else
            {
                await _serverService.StopAsync();
                // Dropping the reference makes Status report Stopped through the null fallback.
                _serverService = null;
            }

            // Raised explicitly because the generated IsServerRunning setter does nothing when the
            // value is unchanged, for example when a start leaves the service stopped.
            OnPropertyChanged(nameof(Status));
            IsServerRunning = (Status == PushListenerServerStatus.Running);

        }

        private async Task StopServerAsync()
        {
            // Does nothing when no server exists, so repeated stops are harmless.
            if (_serverService != null)
            {
                await _serverService.StopAsync();
                _serverService = null;
                OnPropertyChanged(nameof(Status));
                IsServerRunning = (Status == PushListenerServerStatus.Running);
            }
        }

        private void OpenSettingsAsync()
        {
            // Returns silently when no main view model or overlay manager is available, so no
            // settings view is shown.
            var overlayManager = Avalonia.Application.Current?.ApplicationLifetime
            .GetMainViewModel()?.OverlayManager;
            if (overlayManager == null)
                return;
            var settingVM = new SettingsViewModel(overlayManager, this);
            var settingsView = new SettingsView
            {
                DataContext = settingVM
            };
            overlayManager.SetOverlay(settingsView, null);
            overlayManager.Show();
        }
        internal void OnSettingsChanged()
        {
            CurrentPort = GetCurrentPort();
            CurrentProtocol = GetConnectionType().ToString();
        }

        private Avalonia.Controls.Window? GetMainWindow()
            => (Avalonia.Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;

        private string GetCurrentPort()
        {
            // A stored value is returned as text exactly as saved, without parsing or range
            // checks.
            var portFromSettings = Main.KeyValueStore.Load("portSettingsModel");

            if (portFromSettings != null)
            {
                return portFromSettings;
            }

            // Used only when nothing is stored under the port key.
            return settings.port.ToString();
        }
        private PushListenerServerType GetConnectionType()
        {
            var protocolTypeFromSettings = Main.KeyValueStore.Load("connectionTypeSettingsModel");

            // Matching is exact and case-sensitive: "TCP" gives Tcp, "UDP" gives Udp, and anything
            // else, including a missing value or "udp", falls through to Tcp.
            if (protocolTypeFromSettings == "TCP")
            {
                return PushListenerServerType.Tcp;
            }
            else if(protocolTypeFromSettings == "UDP")
            {
                return PushListenerServerType.Udp;
            }

            return PushListenerServerType.Tcp;
        }
    }
}
