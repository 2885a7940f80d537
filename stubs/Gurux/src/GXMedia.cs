// Stand-in for the Gurux DLMS library (not served here): Gurux.Common receive parameters and events, Gurux.Net TCP/UDP media, Gurux.Serial.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Gurux.Common;

namespace Gurux.Common
{
    /// <summary>How much to wait for: a count of bytes, an end-of-packet value, or all that arrived.</summary>
    public class ReceiveParameters<T>
    {
        public object Eop { get; set; }
        public int Count { get; set; }
        public bool AllData { get; set; }
        public int WaitTime { get; set; } = -1;
        public T Reply { get; set; }
    }

    public class ReceiveEventArgs : EventArgs
    {
        public ReceiveEventArgs(object data, string senderInfo) { Data = data; SenderInfo = senderInfo; }
        public object Data { get; }
        public string SenderInfo { get; }
    }

    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(string info) { Info = info; }
        public string Info { get; }
    }

    public delegate void ReceivedEventHandler(object sender, ReceiveEventArgs e);
    public delegate void ClientConnectedEventHandler(object sender, ConnectionEventArgs e);
    public delegate void ClientDisconnectedEventHandler(object sender, ConnectionEventArgs e);
    public delegate void GXErrorEventHandler(object sender, Exception ex);
}

namespace Gurux.Net
{
    public enum NetworkType { Udp = 0, Tcp = 1 }

    /// <summary>A TCP or UDP server on a port; every client's data comes through OnReceived with "address:port" as sender.</summary>
    public class GXNet : IDisposable
    {
        private Socket _listener;
        private readonly ConcurrentDictionary<string, Socket> _clients = new();
        private CancellationTokenSource _cts;

        public GXNet() { }

        public GXNet(NetworkType protocol, int port) { Protocol = protocol; Port = port; }

        public NetworkType Protocol { get; set; }
        public int Port { get; set; }
        /// <summary>Inactivity limit in milliseconds that the application applies.</summary>
        public int WaitTime { get; set; }
        /// <summary>
        /// Trace is stored but never read in this stub, while Gurux's GXNet uses it to filter the
        /// trace events it raises.
        /// </summary>
        public TraceLevel Trace { get; set; }
        public bool IsOpen => _listener != null;

        public event ReceivedEventHandler OnReceived;
        public event ClientConnectedEventHandler OnClientConnected;
        public event ClientDisconnectedEventHandler OnClientDisconnected;
        public event GXErrorEventHandler OnError;

        public void Open()
        {
            Close();
            var s = Protocol == NetworkType.Tcp
                ? new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp)
                : new Socket(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.Udp);
            s.DualMode = true;
            try
            {
                s.Bind(new IPEndPoint(IPAddress.IPv6Any, Port));
                if (Protocol == NetworkType.Tcp) s.Listen(16);
            }
            catch
            {
                s.Dispose();
                throw;
            }
            _listener = s;
            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            if (Protocol == NetworkType.Tcp) _ = Task.Run(() => AcceptLoop(s, token));
            else _ = Task.Run(() => UdpLoop(s, token));
        }

        private static string Info(EndPoint ep) => ep is IPEndPoint ip ? (ip.Address.IsIPv4MappedToIPv6 ? ip.Address.MapToIPv4() : ip.Address) + ":" + ip.Port : ep?.ToString();

        private async Task AcceptLoop(Socket listener, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                Socket client;
                try { client = await listener.AcceptAsync(token); }
                catch (Exception) { return; }
                string info = Info(client.RemoteEndPoint);
                _clients[info] = client;
                OnClientConnected?.Invoke(this, new ConnectionEventArgs(info));
                _ = Task.Run(() => ClientLoop(client, info, token));
            }
        }

        private async Task ClientLoop(Socket client, string info, CancellationToken token)
        {
            var buffer = new byte[4096];
            try
            {
                while (!token.IsCancellationRequested)
                {
                    int n = await client.ReceiveAsync(buffer, SocketFlags.None, token);
                    if (n == 0) break;
                    OnReceived?.Invoke(this, new ReceiveEventArgs(buffer.AsSpan(0, n).ToArray(), info));
                }
            }
            catch (OperationCanceledException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex) { OnError?.Invoke(this, ex); }
            if (_clients.TryRemove(info, out _))
            {
                client.Dispose();
                OnClientDisconnected?.Invoke(this, new ConnectionEventArgs(info));
            }
        }

        private async Task UdpLoop(Socket s, CancellationToken token)
        {
            var buffer = new byte[65536];
            while (!token.IsCancellationRequested)
            {
                try
                {
                    var r = await s.ReceiveFromAsync(buffer, SocketFlags.None, new IPEndPoint(IPAddress.IPv6Any, 0), token);
                    OnReceived?.Invoke(this, new ReceiveEventArgs(buffer.AsSpan(0, r.ReceivedBytes).ToArray(), Info(r.RemoteEndPoint)));
                }
                catch (OperationCanceledException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { if (token.IsCancellationRequested) return; }
                catch (Exception ex) { OnError?.Invoke(this, ex); }
            }
        }

        /// <summary>Sends to one client, named as in the events ("address:port").</summary>
        public void Send(object data, string receiver)
        {
            var bytes = GXCommon.GetAsByteArray(data);
            if (Protocol == NetworkType.Tcp)
            {
                if (!_clients.TryGetValue(receiver, out var c)) throw new ArgumentException("Unknown client " + receiver);
                c.Send(bytes);
            }
            else
            {
                int i = receiver.LastIndexOf(':');
                _listener?.SendTo(bytes, new IPEndPoint(IPAddress.Parse(receiver[..i]).MapToIPv6(), int.Parse(receiver[(i + 1)..])));
            }
        }

        public void DisconnectClient(string client)
        {
            if (_clients.TryRemove(client, out var c))
            {
                try { c.Shutdown(SocketShutdown.Both); } catch (SocketException) { }
                c.Dispose();
                OnClientDisconnected?.Invoke(this, new ConnectionEventArgs(client));
            }
        }

        public void Close()
        {
            _cts?.Cancel();
            _listener?.Dispose();
            _listener = null;
            foreach (var key in _clients.Keys.ToArray()) DisconnectClient(key);
        }

        public void Dispose() => Close();
    }
}

namespace Gurux.Serial
{
    /// <summary>The callers import this namespace only; serial links go through the project's own channel.</summary>
    public class GXSerial
    {
    }
}
