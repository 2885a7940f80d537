// DALNOVO relay stand-in: the server. Commands it answers (codes as the channel sends them):
// LOGON 34 (user\0password\0), LOGOFF 35, DAC_CONTROL 36 (0x12 attach / 0x11 detach a device by
// system address, little-endian, or by serial number), DAC 37 (system address + payload for the
// device). ACK (6) and NAK (21) carry the acknowledged command as two bytes (command, 0), then for
// an attach the system address, for a NAK the error code (uint32, little-endian). Every attached
// device is a TCP connection to the meter stand-in; what it sends comes back as DAC packets.
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DalnovoRelay;

public sealed class RelayServer(IPEndPoint listen, IPEndPoint meter, string? user = null, string? password = null) : IAsyncDisposable
{
    private const byte ACK = 6, NAK = 21, LOGON = 34, LOGOFF = 35, DAC_CONTROL = 36, DAC = 37;
    private const byte Attach = 0x12, Detach = 0x11;
    private const uint ErrIncorrectPacket = 2, ErrDacNotResponding = 6, ErrNotAuthorized = 106, ErrBadUser = 107;

    private readonly TcpListener _listener = new(listen);
    private readonly IPEndPoint _meter = meter;
    private readonly string? _user = user, _password = password;
    private readonly CancellationTokenSource _stop = new();
    private readonly ConcurrentDictionary<string, uint> _addressesBySerial = new();
    private Task _accepting = Task.CompletedTask;

    public IPEndPoint LocalEndPoint => (IPEndPoint)_listener.LocalEndpoint;

    public void Start()
    {
        _listener.Start();
        _accepting = AcceptLoop();
    }

    public async ValueTask DisposeAsync()
    {
        _stop.Cancel();
        _listener.Stop();
        try { await _accepting; } catch { }
    }

    private async Task AcceptLoop()
    {
        while (!_stop.IsCancellationRequested)
        {
            var client = await _listener.AcceptTcpClientAsync(_stop.Token);
            _ = new Session(this, client).RunAsync(_stop.Token);
        }
    }

    private sealed class Session(RelayServer server, TcpClient client)
    {
        private readonly NetworkStream _stream = client.GetStream();
        private readonly SemaphoreSlim _writeLock = new(1, 1);
        private readonly ConcurrentDictionary<uint, TcpClient> _devices = new();
        private bool _loggedOn;

        public async Task RunAsync(CancellationToken cancellationToken)
        {
            var reader = new Frame.Reader();
            var buffer = new byte[4096];
            try
            {
                int read;
                while ((read = await _stream.ReadAsync(buffer, cancellationToken)) > 0)
                    foreach (var body in reader.Push(buffer.AsSpan(0, read)))
                        if (!await HandleAsync(body, cancellationToken))
                            return;
            }
            catch (Exception e) when (e is IOException or SocketException or OperationCanceledException) { }
            finally
            {
                foreach (var device in _devices.Values)
                    device.Dispose();
                client.Dispose();
            }
        }

        /// <summary>Answers one packet; false ends the session.</summary>
        private async Task<bool> HandleAsync(byte[] body, CancellationToken cancellationToken)
        {
            if (!Frame.HasValidCrc(body))
                return await NakAsync(body.Length > 0 ? body[0] : (byte)0, ErrIncorrectPacket, cancellationToken);
            var command = body[0];
            var data = body.AsMemory(1, body.Length - 3);
            Console.WriteLine($"client >> command {command} {Convert.ToHexString(data.Span)}");

            if (command == LOGON)
            {
                var parts = Encoding.ASCII.GetString(data.Span).Split('\0');
                if (server._user is not null && (parts[0] != server._user || parts.ElementAtOrDefault(1) != server._password))
                    return await NakAsync(command, ErrBadUser, cancellationToken);
                _loggedOn = true;
                return await AckAsync(command, [], cancellationToken);
            }
            if (!_loggedOn)
                return await NakAsync(command, ErrNotAuthorized, cancellationToken);
            if (command == LOGOFF)
                return false;
            if (command == DAC_CONTROL && data.Length >= 5)
                return await ControlAsync(data, cancellationToken);
            if (command == DAC && data.Length >= 4 && _devices.TryGetValue(BinaryPrimitives.ReadUInt32LittleEndian(data.Span), out var device))
            {
                await AckAsync(command, [], cancellationToken);
                await device.GetStream().WriteAsync(data[4..], cancellationToken);
                Console.WriteLine($"device << {Convert.ToHexString(data.Span[4..])}");
                return true;
            }
            return await NakAsync(command, command == DAC ? ErrDacNotResponding : ErrIncorrectPacket, cancellationToken);
        }

        private async Task<bool> ControlAsync(ReadOnlyMemory<byte> data, CancellationToken cancellationToken)
        {
            var address = BinaryPrimitives.ReadUInt32LittleEndian(data.Span[1..5]);
            if (data.Span[0] == Detach)
            {
                if (_devices.TryRemove(address, out var detached))
                    detached.Dispose();
                return await AckAsync(DAC_CONTROL, [], cancellationToken);
            }

            var serial = data.Length > 5 ? Encoding.ASCII.GetString(data.Span[5..]).TrimEnd('\0') : "";
            if (data.Span[0] != Attach || (address == 0 && serial.Length == 0))
                return await NakAsync(DAC_CONTROL, ErrIncorrectPacket, cancellationToken);
            if (address == 0)
                address = server._addressesBySerial.GetOrAdd(serial, _ => (uint)server._addressesBySerial.Count + 1);

            var device = new TcpClient();
            try
            {
                await device.ConnectAsync(server._meter, cancellationToken);
            }
            catch (SocketException)
            {
                device.Dispose();
                return await NakAsync(DAC_CONTROL, ErrDacNotResponding, cancellationToken);
            }
            _devices[address] = device;
            _ = PumpAsync(address, device, cancellationToken);
            var reply = new byte[4];
            BinaryPrimitives.WriteUInt32LittleEndian(reply, address);
            return await AckAsync(DAC_CONTROL, reply, cancellationToken);
        }

        /// <summary>Sends what the device answers back to the client as DAC packets.</summary>
        private async Task PumpAsync(uint address, TcpClient device, CancellationToken cancellationToken)
        {
            var buffer = new byte[4096];
            try
            {
                int read;
                while ((read = await device.GetStream().ReadAsync(buffer.AsMemory(4), cancellationToken)) > 0)
                {
                    Console.WriteLine($"device >> {Convert.ToHexString(buffer, 4, read)}");
                    BinaryPrimitives.WriteUInt32LittleEndian(buffer, address);
                    await SendAsync(Frame.Build(DAC, buffer.AsSpan(0, 4 + read)), cancellationToken);
                }
            }
            catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException or OperationCanceledException) { }
        }

        private async Task<bool> AckAsync(byte command, byte[] data, CancellationToken cancellationToken)
        {
            await SendAsync(Frame.Build(ACK, [command, 0, .. data]), cancellationToken);
            return true;
        }

        private async Task<bool> NakAsync(byte command, uint error, CancellationToken cancellationToken)
        {
            var payload = new byte[6];
            payload[0] = command;
            BinaryPrimitives.WriteUInt32LittleEndian(payload.AsSpan(2), error);
            await SendAsync(Frame.Build(NAK, payload), cancellationToken);
            Console.WriteLine($"client << NAK {command} error {error}");
            return true;
        }

        private async Task SendAsync(byte[] frame, CancellationToken cancellationToken)
        {
            await _writeLock.WaitAsync(cancellationToken);
            try { await _stream.WriteAsync(frame, cancellationToken); }
            finally { _writeLock.Release(); }
        }
    }
}
