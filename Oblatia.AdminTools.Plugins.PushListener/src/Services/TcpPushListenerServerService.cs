/*
 * Runs a TCP push-listener server. StartAsync reads the port and timeout from the plugin key-value
 * store, falling back to ServerSettings defaults, and checks that the port is free. It then opens
 * a GXNet TCP media, hands it to a GXPushListener and marks the server Running. StopAsync tears
 * things down in order: the listener's private client, the underlying socket, the media (with a
 * short pause), then the listener itself, and finally marks the server Stopped.
 * CleanupResourcesAsync releases partial resources when StartAsync fails. Status is the shared
 * state that gates both calls, and Dispose runs StopAsync synchronously.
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
    public class TcpPushListenerServerService : IPushListenerServerService
    {
        private readonly PushListenerServerInfo _pushListenerServerInfo;
        private readonly IShell _shell;
        private Runtime _runtime;
        private CancellationTokenSource? _cts;
        private GXPushListener? _listener;
        private GXNet? _media;
        private bool _disposed;
        /// <summary>
        /// Cached localized texts for the start and stop log lines; the constructor's
        /// LanguageChanged handler refreshes both so later logs use the current language.
        /// </summary>
        private string _serverLaunchedMessage = Localizer.GetString("PushMessageServerHasBeenLaunched");
        private string _serverStoppedMessage = Localizer.GetString("PushMessageServerStopped");

        /// <summary>
        /// Supplies the default port, the timeout in seconds and the interface type used when the
        /// key-value store holds no saved value.
        /// </summary>
        ServerSettings settings = new ServerSettings();

        public TcpPushListenerServerService(PushListenerServerInfo info, IShell shell, Runtime runtime)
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

        public PushListenerServerType ServerType => PushListenerServerType.Tcp;

        public PushListenerServerStatus Status { get; private set; }

        public async Task StartAsync()
        {
            // Only the Running state blocks a start, so any other status proceeds to open a new
            // media.
            if (Status == PushListenerServerStatus.Running)
            {
                Main.Logger.LogError("Server is already running");
                return;
            }
            _cts = new CancellationTokenSource();

            var keyValueStore = Main.KeyValueStore;
            var portString = keyValueStore.Load("portSettingsModel");
            // A saved port overrides the default; a stored value that is not an integer makes
            // int.Parse throw here, outside the try, so the exception reaches the caller before
            // anything is opened.
            int port = portString == null ? settings.port : int.Parse(portString);

            var timeoutString = keyValueStore.Load("timeoutSettingsModel");
            // The timeout is stored in seconds and WaitTime takes milliseconds, so a stored "30"
            // becomes 30000.
            int timeout = timeoutString == null ? settings.timeout * 1000 : int.Parse(timeoutString) * 1000;

            // On failure the localized message is logged with the port number and the method
            // returns with Status unchanged.
            if (!IsPortAvailable(port))
            {
                Main.Logger.LogError(string.Format(Localizer.GetString("SelectedPortAlreadyInUse"), port));
                return;
            }

            try
            {
                _media = new GXNet(NetworkType.Tcp, port)
                {
                    WaitTime = timeout
                };

                // The socket is read through reflection; if the property is missing or holds no
                // Socket yet, the linger option is skipped. Linger enabled with zero seconds makes
                // closing the socket reset the connection and discard unsent data instead of
                // lingering.
                var socketField = _media.GetType().GetProperty("Socket");
                if (socketField?.GetValue(_media) is Socket socket)
                {
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, new LingerOption(true, 0));
                }
                _media.Open();

                _listener = new GXPushListener(_media, port, settings.interfaceType, _shell, _runtime);

                // Status becomes Running only after device initialization completes, so a throw
                // here goes to the catch and the server stays not Running.
                await _listener.InitDevices();
                Status = PushListenerServerStatus.Running;
                Main.Logger.LogInfo(_serverLaunchedMessage);
            }
            catch (Exception ex)
            {
                Main.Logger.LogError(ex.Message);
                // Releases whatever was created before the failure, so a later StartAsync can bind
                // the port again.
                await CleanupResourcesAsync();
            }
        }

        public async Task<Task> StopAsync()
        {

            if (Status != PushListenerServerStatus.Running)
            {
                // Stopping a server that is not Running does nothing and logs nothing.
                return Task.CompletedTask;
            }

            _cts?.Cancel();

            try
            {
                if (_listener != null)
                {
                    // The listener's non-public "client" field, if present and IDisposable, is
                    // disposed through reflection before the media is closed.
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
                        // Shutdown is attempted only on a connected socket; the socket is disposed
                        // either way.
                        if (socket.Connected)
                        {
                            socket.Shutdown(SocketShutdown.Both);
                        }
                        socket?.Dispose();
                    }

                    _media.Close();

                    // Short pause between closing and disposing the media.
                    await Task.Delay(200);

                    _media.Dispose();
                    _media = null;
                }

                _listener?.Dispose();
                _listener = null;
            }
            catch (Exception ex)
            {
                // Teardown errors are logged at info level with a localized suffix; the code after
                // the catch still runs, so Status ends as Stopped and the stop message is logged
                // even after a failure.
                Main.Logger.LogInfo(ex.Message + string.Format(Localizer.GetString("EmergencyStopFailed")));
            }

            Main.Logger.LogInfo(_serverStoppedMessage);
            Status = PushListenerServerStatus.Stopped;

            return Task.CompletedTask;
        }

        private async Task CleanupResourcesAsync()
        {
            try
            {
                if (_media != null)
                {
                    if (_media.IsOpen)
                    {
                        _media.Close();
                        // The 100 ms pause happens only when the media was open.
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
        /// Both checks always run, and the port counts as free only when both a TCP and a UDP IPv4
        /// socket can bind it on all interfaces; a port held by another program's UDP socket
        /// therefore fails this TCP server's check too.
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
                    // A successful bind means nothing holds the port, and the test socket is
                    // closed at once so the real media can take it. Only SocketException maps to
                    // false; other exceptions, such as IPEndPoint rejecting a port outside 0 to
                    // 65535, propagate.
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
            // Blocks the calling thread until StopAsync completes, including its 200 ms pause.
            StopAsync().Wait();
        }
    }
}
