/*
 * Wires the push listener plugin into the host. The constructor keeps the shell and runtime and
 * publishes this instance and the logger through static members. Initialize opens the settings
 * store and starts notification registration in the background, while Enable and Disable add and
 * remove the status bar view. The static members let other classes log, read settings and push
 * notifications without holding the plugin, and a culture change goes to both the shared Localizer
 * and the publisher's localizer.
 */
using System.Globalization;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Notifications;
using Oblatia.AdminTools.Plugins.PushListener.Shared;
using Oblatia.AdminTools.Plugins.PushListener.ViewModels;
using Oblatia.AdminTools.Plugins.PushListener.Views;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Stubs;
using PluginResources = Oblatia.AdminTools.Plugins.PushListener.Properties.Resources;
using MeterResources = Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Properties.Resources;

namespace Oblatia.AdminTools.Plugins.PushListener
{
    /// <summary>
    /// The DLMS push listener plugin: a status bar button starts and stops a TCP or UDP server that
    /// takes the meters' data notifications, confirms them, hands their values to the device of the
    /// same serial number and tells the user of them by a notification.
    /// </summary>
    public class Main : PluginBase
    {
        /// <summary>
        /// Set by the constructor so the static PushImportantNotification can reach this instance's
        /// publisher.
        /// </summary>
        private static Main? _instance;
        private readonly Runtime _runtime;
        private PushListenerView? _view;
        /// <summary>
        /// Stays null until RegisterPublisher succeeds; until then PushImportantNotification
        /// returns a completed task and nothing is sent.
        /// </summary>
        private NotificationPublisher? _publisher;

        public Main(IShell shell, Runtime runtime)
        {
            Shell = shell;
            _runtime = runtime;
            Logger = runtime;
            _instance = this;
        }

        public override string Symbol => "PUSH_LISTENER_PLUGIN";

        public override string Name => Localizer.GetString("PluginName");

        public IShell Shell { get; }

        /// <summary>The host's runtime, which the plugin logs through.</summary>
        public static Runtime Logger { get; private set; } = StubRuntime.Instance;

        /// <summary>The plugin's settings (port, timeout, connection type).</summary>
        public static IKeyValueStore KeyValueStore { get; private set; } = null!;

        public override void Initialize()
        {
            KeyValueStore = Shell.GetKeyValueStore(this);
            // The task is discarded, but RegisterPublisher catches and logs its own exceptions, so
            // none goes unobserved.
            _ = RegisterPublisher();
        }

        public override void Enable()
        {
            // Created on the first Enable and reused by later ones.
            _view ??= new PushListenerView(this, Shell, _runtime);
            Shell.Ports.StatusBarViews.AddView(_view);
            IsEnabled = true;
        }

        /// <summary>Stops a running server and takes the button away.</summary>
        public override void Disable()
        {
            // The server is stopped only when the view's data context is the server control view
            // model.
            if (_view?.View.DataContext is PushListenerServerControlViewModel control)
                control.StopServerCommand.Execute(null);
            if (_view != null)
                Shell.Ports.StatusBarViews.RemoveView(_view);
            IsEnabled = false;
        }

        public override void Destroy()
        {
            // Disable runs here only if the plugin is still enabled.
            if (IsEnabled)
                Disable();
        }

        public override void SetCultureInfo(CultureInfo culture)
        {
            // The publisher's localizer took the culture current at registration, so it is
            // switched along with the shared Localizer.
            _publisher?.Localizer.SetCulture(culture);
            Localizer.SetCulture(culture);
        }

        public static Task PushImportantNotification(string typeSymbol, NotificationContent content, string? sourceTypeId, string sourceId) =>
            _instance?._publisher?.PublishImportant(typeSymbol, content, sourceTypeId, sourceId) ?? Task.CompletedTask;

        private async Task RegisterPublisher()
        {
            try
            {
                var response = await Shell.Core.Send<NotificationPublisherRegistrationRequest, NotificationPublisherRegistrationResponse>(
                    new NotificationPublisherRegistrationRequest(Symbol, new StringLocalizerComposite([PluginResources.ResourceManager, MeterResources.ResourceManager], Localizer.Culture), new NotificationCommandsRegistry()));
                // A response without a publisher ends registration quietly, leaving _publisher
                // null.
                if (response.Publisher is not { } publisher)
                    return;
                publisher.NameKey = "NotificationsPublisherName";
                await publisher.DefineNotificationType("NT_MESSAGE", MessageType.Information, "NotificationType_Message");
                // Assigned only after the message type is defined, so a notification is never
                // pushed through a publisher that lacks its type.
                _publisher = publisher;
            }
            catch (Exception ex)
            {
                // Only the message is logged; the plugin keeps running without notifications.
                Logger.LogError("Push listener: notifications are not registered: " + ex.Message);
            }
        }
    }
}
