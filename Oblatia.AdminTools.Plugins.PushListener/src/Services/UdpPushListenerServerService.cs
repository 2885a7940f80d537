/*
 * Runs a UDP push-listener server. StartAsync takes the port from the plugin key-value store or
 * the ServerSettings default and requires it to be free for both TCP and UDP. It then opens a
 * GXNet UDP media with a fixed wait time, wraps it in a GXPushListener and marks the server
 * Running. StopAsync marks the server Stopped first, then disposes the listener's private client,
 * the socket, the media and the listener in that order. CleanupResourcesAsync undoes a failed
 * start, and Dispose waits synchronously on StopAsync.
 */
using System.Net;
using System.Net.Sockets;
using Oblatia.AdminTools.Plugins.PushListener.Models;
using Oblatia.AdminTools.Plugins.PushListener.Shared;
using Gurux.Net;
using Oblatia.AdminTools.PluginSDK.Abstractions;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Plugins.PushListener.Services
{
    internal class UdpPushListenerServerService : IPushListenerServerService
    {
        private readonly PushListenerServerInfo _pushListenerServerInfo;
        private readonly IShell _shell;
        private Runtime _runtime;
        private CancellationTokenSource? _cts;
        private GXPushListener? _listener;
        private GXNet? _media;
        private bool _disposed;
        /// <summary>
        /// Localized log texts, refreshed by the constructor's LanguageChanged handler when the
        /// language changes.
        /// </summary>
        private string _serverLaunchedMessage = Localizer.GetString("PushMessageServerHasBeenLaunched");
        private string _serverStoppedMessage = Localizer.GetString("PushMessageServerStopped");

        /// <summary>
        /// Provides the default port and the interface type passed to the listener; the timeout
        /// setting is not read here.
        /// </summary>
        ServerSettings settings = new ServerSettings();

        public UdpPushListenerServerService(PushListenerServerInfo info, IShell shell, Runtime runtime)
        {
            _pushListenerServerInfo = info;
            _shell = shell;
            _runtime = runtime;
            Localizer.LanguageChanged += (s, e) =>
            {
                _serverLaunchedMessage = Localizer.GetString("PushMessageServerHasBeenLaunched");
                _serverStoppedMessage = Localizer.GetString("PushMessageServerStopped");
            };
        }

        public PushListenerServerType ServerType => PushListenerServerType.Udp;

        public PushListenerServerStatus Status { get; private set; }

        public async Task StartAsync()
        {
            // Any status other than Running lets the start continue.
            if (Status == PushListenerServerStatus.Running)
            {
                Main.Logger.LogError("Server is already running");
                return;
            }
            _cts = new CancellationTokenSource();

            var keyValueStore = Main.KeyValueStore;
            var portString = keyValueStore.Load("portSettingsModel");
            // A stored port replaces the default; non-numeric text makes int.Parse throw before
            // the try, so nothing needs cleanup.
            int port = portString == null ? settings.port : int.Parse(portString);

            // If either protocol cannot bind the port, the error is logged with the port number
            // and Status stays as it was.
            if(!IsPortAvailable(port))
            {
                Main.Logger.LogError(string.Format(Localizer.GetString("SelectedPortAlreadyInUse"), port));
                return;
            }

            try
            {
                _media = new GXNet(NetworkType.Udp, port)
                {
                    WaitTime = 10000
                };

                // If reflection finds a Socket, zero-second linger is set so that closing it drops
                // pending data and resets rather than waiting.
                var socketField = _media.GetType().GetProperty("Socket");
                if (socketField?.GetValue(_media) is Socket socket)
                {
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, new LingerOption(true, 0));
                }
                _media.Open();


                _listener = new GXPushListener(_media, port, settings.interfaceType, _shell, _runtime);

                // Running is set only after device initialization returns, so failures here leave
                // the server not Running.
                await _listener.InitDevices();

                Status = PushListenerServerStatus.Running;
                Main.Logger.LogInfo(_serverLaunchedMessage);
            }
            catch
            {
                await CleanupResourcesAsync();
            }
        }

        public async Task<Task> StopAsync()
        {
            // A stop while not Running returns at once without logging.
            if (Status != PushListenerServerStatus.Running)
            {
                return Task.CompletedTask;
            }

            // Status is set to Stopped before teardown, so a second StopAsync during the teardown
            // below returns early.
            Status = PushListenerServerStatus.Stopped;
            _cts?.Cancel();

            try
            {
                if (_listener != null)
                {
                    // Disposes the listener's non-public "client" field through reflection, when
                    // it exists and is IDisposable.
                    var clientField = _listener.GetType().GetField("client",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

                    if (clientField?.GetValue(_listener) is IDisposable client)
                    {
                        client.Dispose();
                    }
                }

                if (_media != null)
                {
                    var socketField = _media.GetType().GetProperty("Socket");
                    if (socketField?.GetValue(_media) is Socket socket)
                    {
                        // The socket is shut down in both directions and disposed before the media
                        // itself is closed.
                        socket.Shutdown(SocketShutdown.Both);
                        socket?.Dispose();
                    }

                    _media.Close();

                    // A 200 ms wait separates Close from Dispose of the media.
                    await Task.Delay(200);

                    _media.Dispose();
                    _media = null;
                }

                _listener?.Dispose();
                _listener = null;
            }
            catch (Exception ex)
            {
                // Failures are logged at info level with a localized suffix; Status was already
                // Stopped and the stop message still follows.
                Main.Logger.LogInfo(ex.Message + string.Format(Localizer.GetString("EmergencyStopFailed")));
            }

            Main.Logger.LogInfo(_serverStoppedMessage);

            return Task.CompletedTask;
        }

        private async Task CleanupResourcesAsync()
        {
            try
            {
                if (_media != null)
                {
                    // Only an open media is closed, followed by a 100 ms pause; disposal happens
                    // either way.
                    if (_media.IsOpen)
                    {
                        _media.Close();
                        await Task.Delay(100);
                    }
                    _media.Dispose();
                    _media = null;
                }

                _listener?.Dispose();
                _listener = null;
            }
            catch (Exception ex)
            {
                Main.Logger.LogInfo(ex.Message + string.Format(Localizer.GetString("ErrorDuringResourceCleanup")));
            }
        }

        /// <summary>
        /// Runs both bind checks and reports the port free only when both succeed.
        /// </summary>
        private bool IsPortAvailable(int port)
        {
            bool tcpAvailable = CheckTcpPort(port);

            bool udpAvailable = CheckUdpPort(port);

            return tcpAvailable && udpAvailable;
        }

        private bool CheckTcpPort(int port)
        {
            try
            {
                using (var tcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    // Binding on all IPv4 interfaces succeeds only if the port is unused; the test
                    // socket is released at once. A SocketException means the port is taken, while
                    // other exceptions such as an out-of-range port propagate.
                    tcpSocket.Bind(new IPEndPoint(IPAddress.Any, port));
                    tcpSocket.Close();
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private bool CheckUdpPort(int port)
        {
            try
            {
                using (var udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    // Same bind test for UDP; for example, a port used by another TCP service
                    // passes here but fails CheckTcpPort.
                    udpSocket.Bind(new IPEndPoint(IPAddress.Any, port));
                    udpSocket.Close();
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            // Waits on StopAsync on the calling thread, so disposal blocks through the full
            // teardown.
            StopAsync().Wait();
        }
    }
}
