/*
 * Provides a TCP/IP client channel driver. TcpChannelLibrary describes the driver to the host: a
 * localized name and icon, a settings table with defaults and validators, a settings form built
 * from that table, and a TcpChannelFactory created from its current Runtime. TcpIpCommChannel
 * connects one stream socket to a fixed endpoint, and Open must succeed before any Read or Write,
 * which otherwise throw. Each transfer can pass the bytes through the 7E1 transform and then
 * reports them to the runtime. A cancelled transfer returns 0, while any other failure is logged,
 * closes the channel and is rethrown.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Stubs;
using Oblatia.Hes.Exchanger.Drivers.Common;

namespace Oblatia.Hes.Exchanger.Drivers.TCP;

public class TcpChannelLibrary : IChannelLibrary
{
    /// <summary>
    /// Static, so SetCulture on any instance changes the language of every library's name,
    /// description and setting labels, which are resolved lazily through this localizer.
    /// </summary>
    internal static readonly StringLocalizer StringLocalizer = new(Properties.Resources.ResourceManager);

    public string Name => StringLocalizer["LibName"];

    public string Description => StringLocalizer["LibDescrition"];

    public byte[] LibraryIcon => Properties.Resources.Icon;

    /// <summary>
    /// Builds a new SettingsForm on each access rather than caching one, so each caller gets
    /// entries seeded from the current defaults.
    /// </summary>
    public SettingsForm Form => CreateForm();

    private SettingsForm CreateForm()
    {
        var formCommon = new SettingsGroup { Name = () => StringLocalizer["Settings_Common"] }; // Общие настройки

        // Each entry starts at its setting's DefaultValue and links to the same Setting object
        // held in Settings; all three symbols must be keys there or the Dictionary indexer throws
        // KeyNotFoundException.
        formCommon.Decryptions =
        [
            new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = "CHAN_TYPE_TCP_OP_IP_ADDRESS",
                Value = Settings["CHAN_TYPE_TCP_OP_IP_ADDRESS"].DefaultValue,
                Setting = Settings["CHAN_TYPE_TCP_OP_IP_ADDRESS"],
            },
            new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = "CHAN_TYPE_TCP_OP_IP_PORT",
                Value = Settings["CHAN_TYPE_TCP_OP_IP_PORT"].DefaultValue,
                Setting = Settings["CHAN_TYPE_TCP_OP_IP_PORT"],
            },
            new SettingFormDecryption
            {
                IsEnabled = true,
                IsVisible = true,
                Symbol = "CHAN_TYPE_TCP_OP_USE_7E1",
                Value = Settings["CHAN_TYPE_TCP_OP_USE_7E1"].DefaultValue,
                Setting = Settings["CHAN_TYPE_TCP_OP_USE_7E1"],
            },
        ];

        var result = new SettingsForm(() => { })
        {
            Groups = { formCommon },
        };

        return result;
    }

    /// <inheritdoc cref="CEXchDriversHelper.SetCulture"/>
    public void SetCulture(CultureInfo culture) => StringLocalizer.SetCulture(culture);

    public IChannelFactory GetChannelFactory() => new TcpChannelFactory(Runtime);
    public string TagDesc { get; } = "TCP/IP";
    public string Symbol { get; } = "CHAN_TYPE_TCP";
    public Runtime Runtime { get; set; } = StubRuntime.Instance;
    public CeVersion Version { get; } = new(1, 0, 0);

    /// <summary>
    /// Keys are the symbols CreateForm looks up. Defaults are stored in loose types: the address as
    /// a string and the port as a boxed int, so the validators must accept values that are not
    /// already IPAddress or ushort.
    /// </summary>
    public IReadOnlyDictionary<string, Setting> Settings { get; } = new Dictionary<string, Setting>
        {
            ["CHAN_TYPE_TCP_OP_IP_ADDRESS"] = new Setting(() => StringLocalizer["SettingIPAddress"], typeof(IPAddress), "192.168.2.1", ValidateIPAddress),
            ["CHAN_TYPE_TCP_OP_IP_PORT"] = new Setting(() => StringLocalizer["SettingPort"], typeof(ushort), 5205, ValidatePort),
            ["CHAN_TYPE_TCP_OP_USE_7E1"] = new Setting(() => StringLocalizer["SettingUse7E1"], typeof(bool), false, ValidateBool, null, false),
        };

    /// <summary>
    /// Accepts a ushort from 1 to 65535, or any value whose text parses to one; zero, negatives,
    /// null and text above 65535 all produce the localized error.
    /// </summary>
    private static bool ValidatePort(object? o, [NotNullWhen(false)] out string? error)
    {
        error = null;

        if(o is not null)
        {
            if(o is ushort u && u > 0)
                return true;

            if(o is string s && ushort.TryParse(s, out u) && u > 0)
                return ValidatePort(u, out error);

            // For example, the boxed int default 5205 is neither ushort nor string; its text
            // "5205" parses to 5205, and the recursive call returns true.
            if(ushort.TryParse(o.ToString(), out u) && u > 0)
                return ValidatePort(u, out error);
        }

        error = StringLocalizer["InvalidPortMessage"];
        return false;
    }

    private static bool ValidateIPAddress(object? o, [NotNullWhen(false)] out string? error)
    {
        error = null;

        if(o is not null)
        {
            if(o is IPAddress ip && !ip.Equals(IPAddress.Any) && !ip.Equals(IPAddress.IPv6Any) && !ip.Equals(IPAddress.None))
                return true;

            if(o is string s && IPAddress.TryParse(s, out ip))
                return ValidateIPAddress(ip, out error);
        }

        error = StringLocalizer["InvalidIPAddressMessage"];
        return false;
    }

    /// <summary>
    /// Accepts a bool, or text that bool.TryParse understands such as "true" or "False"; numbers
    /// such as 1 return false.
    /// </summary>
    private static bool ValidateBool(object? o, [NotNullWhen(false)] out string? error)
    {
        error = null;

        return o switch
        {
            bool => true,
            string s => bool.TryParse(s, out _),
            _ => false,
        };
    }
}

public class TcpIpCommChannel : Channel
{
    private readonly IPEndPoint _serverEndPoint;
    private readonly bool _use7E1;
    /// <summary>
    /// Null until Open connects and again after Close; every transfer method checks it first.
    /// </summary>
    private Socket? _clientSocket;

    public override bool AllowWrite { get; } = true;
    public override bool AllowRead { get; } = true;
    public override bool AllowAsyncOperation { get; } = true;

    public TcpIpCommChannel(Runtime runtime, IPEndPoint serverEndPoint, bool use7e1 = false) : base(runtime)
    {
        _serverEndPoint = serverEndPoint;
        _use7E1 = use7e1;
    }

    public override bool IsOpen { get; protected set; }

    /// <summary>
    /// Acts only while open. Disconnect and Dispose errors are swallowed so Close never throws, and
    /// clearing the socket makes later transfers throw InvalidOperationException until Open runs
    /// again.
    /// </summary>
    public override void Close()
    {
        if(IsOpen)
        {
            _runtime.LogDebug($"Try to close channel for {_serverEndPoint}");
            try { _clientSocket?.Disconnect(false); } catch { }
            try { _clientSocket?.Dispose(); } catch { }
            _clientSocket = null;
            IsOpen = false;
        }
    }

    /// <summary>
    /// Repeated calls while open return true without reconnecting. The connect runs asynchronously
    /// but is waited on here, blocking the caller. A refused connection or a cancelled token lands
    /// in the catch, goes to HandleException, and the method returns false.
    /// </summary>
    public override bool Open(CancellationToken cancellationToken = default)
    {
        if(IsOpen) return IsOpen;
        try
        {
            _runtime.LogDebug($"Try to open channel for {_serverEndPoint}");
            _clientSocket = CreateClientConnection(cancellationToken).GetAwaiter().GetResult();
            IsOpen = _clientSocket is not null;
            _runtime.LogDebug("Channel opened");
            return IsOpen;
        }
        catch(Exception ex)
        {
            _runtime.HandleException(ex);
        }

        return false;
    }

    public override int Read(byte[] buffer, int offset, int lenght)
    {
        try
        {
            if(_clientSocket is null)
                throw new InvalidOperationException("Call open first");

            // Receive returns 0 once the peer has closed the connection. Only the received range
            // from offset is transformed, in place in the caller's buffer, before logging, so the
            // runtime sees the decoded bytes.
            int length = _clientSocket.Receive(buffer, offset, lenght, SocketFlags.None);
            Memory<byte> memory = buffer.AsMemory();
            if(_use7E1)
            {
                Memory<byte> memory1 = memory.Slice(offset, length);
                Use7E1(ref memory1);
            }
            ReadOnlyMemory<byte> slice = memory.Slice(offset, length);
            LogIn(ref slice);
            return length;
        }
        catch(OperationCanceledException)
        {
        }
        catch(Exception ex)
        {
            _runtime.LogError("[TCP] >> " + ex.Message);
            try { Close(); } catch { }
            throw;
        }
        return 0;
    }

    /// <summary>
    /// The cancellation token is passed to ReceiveAsync, and cancelling it returns 0 without
    /// closing the channel, the same value as a closed peer.
    /// </summary>
    public override async ValueTask<int> ReadAsync(byte[] buffer, int offset, int lenght, CancellationToken cancellationToken = default)
    {
        try
        {
            if(_clientSocket is null)
                throw new InvalidOperationException("Call open first");

            // This window already begins at offset, so the later slices start at its index 0
            // rather than at offset.
            Memory<byte> memory = new(buffer, offset, lenght);
            int readed = await _clientSocket.ReceiveAsync(memory, SocketFlags.None, cancellationToken);

            if(_use7E1)
            {
                Memory<byte> memory1 = memory[..readed];
                Use7E1(ref memory1);
            }

            ReadOnlyMemory<byte> slice = memory[..readed];
            LogIn(ref slice);
            return readed;
        }
        catch(OperationCanceledException)
        {
        }
        catch(Exception e)
        {
            _runtime.LogError("[TCP] >> " + e.Message);
            try { Close(); } catch { }
            throw;
        }
        return 0;
    }

    public override int Write(byte[] buffer, int offset, int length)
    {
        try
        {
            if(_clientSocket is null)
                throw new InvalidOperationException("Call open first");

            // With 7E1 on, the transform rewrites the caller's own buffer before sending, so the
            // array holds the transformed bytes afterwards. Logging happens before the send, so
            // the bytes are reported even if Send then fails.
            Memory<byte> memory = buffer.AsMemory().Slice(offset, length);
            if(_use7E1)
                Use7E1(ref memory);
            ReadOnlyMemory<byte> slice = memory;
            LogOut(ref slice);
            return _clientSocket.Send(slice.Span, SocketFlags.None);
        }
        catch(OperationCanceledException)
        {
        }
        catch(Exception ex)
        {
            _runtime.LogError("[TCP] >> " + ex.Message);
            try { Close(); } catch { }
            throw;
        }
        return 0;
    }

    public override async ValueTask<int> WriteAsync(byte[] buffer, int offset, int length, CancellationToken cancellationToken = default)
    {
        try
        {
            if(_clientSocket is null)
                throw new InvalidOperationException("Call open first");

            // Same order as Write: transform in place, report, then send the same window.
            Memory<byte> memory = new(buffer, offset, length);
            if(_use7E1)
                Use7E1(ref memory);

            ReadOnlyMemory<byte> slice = memory;
            LogOut(ref slice);
            return await _clientSocket.SendAsync(memory, SocketFlags.None);
        }
        catch(OperationCanceledException)
        {
        }
        catch(Exception e)
        {
            _runtime.LogError("[TCP] >> " + e.Message);
            try { Close(); } catch { }
            throw;
        }
        return 0;
    }

    private async Task<Socket?> CreateClientConnection(CancellationToken cancellationToken)
    {
        // The address family is taken from the endpoint, so both IPv4 and IPv6 targets get a
        // matching socket.
        var temp = new Socket(_serverEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        try
        {
            await temp.ConnectAsync(_serverEndPoint, cancellationToken);
        }
        catch(Exception)
        {
            // The unconnected socket is disposed before rethrowing, so a failed Open leaves no
            // socket behind.
            _runtime.LogError($"Connection to {_serverEndPoint} fail");
            temp.Dispose();
            throw;
        }

        return temp;
    }

    /// <summary>
    /// Releases the socket if one is still held, without the Disconnect step that Close performs.
    /// </summary>
    protected override void OnDisposing()
    {
        _clientSocket?.Dispose();
        base.OnDisposing();
    }

    /// <summary>
    /// Both directions call this one wrapper, so reading and writing use the same 7E1 routine.
    /// </summary>
    private static void Use7E1(ref Memory<byte> memory) => Utils.Apply7E1(ref memory);

    private void LogIn(ref ReadOnlyMemory<byte> data)
    {
        _runtime.OnDataReceived(ref data);
    }

    private void LogOut(ref ReadOnlyMemory<byte> data)
    {
        _runtime.OnDataSend(ref data);
    }
}
