using System.Net;
using System.Net.Sockets;
using DalnovoRelay;
using MeterStandIn;
using Oblatia.Hes.Exchanger.Core;

namespace Channels.Tests;

/// <summary>
/// The TCP channel driver is loaded from its folder by channel type and exchanges bytes with a
/// loopback listener.
/// </summary>
public class TcpChannelTests
{
    private const string TcpFolder = "Oblatia.Hes.Exchanger.Drivers.TCP";

    [Fact]
    public async Task Bytes_go_out_and_come_back_from_an_echo_listener()
    {
        await using var echo = new EchoListener();
        var runtime = new TestRuntime();
        var library = Drivers.Load(TcpFolder, "CHAN_TYPE_TCP", runtime);
        using var channel = Drivers.CreateChannel(library,
            ("CHAN_TYPE_TCP_OP_IP_ADDRESS", "127.0.0.1"), ("CHAN_TYPE_TCP_OP_IP_PORT", echo.EndPoint.Port.ToString()));
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        byte[] request = [0x06, 0x30, 0x35, 0x31, 0x0D, 0x0A];

        Assert.True(channel.Open(timeout.Token));
        Assert.Equal(request.Length, await channel.WriteAsync(request, timeout.Token));
        var reply = await Drivers.ReadAsync(channel, request.Length, timeout.Token);
        channel.Close();

        Assert.Equal(request, reply);
        // The runtime must see exactly the bytes written and the bytes read, as the host does.
        Assert.Equal(request, runtime.Sent);
        Assert.Equal(request, runtime.Received);
        // The close finishes in the background, so IsOpen is checked only after a pause.
        await Task.Delay(200);
        Assert.False(channel.IsOpen);
    }

    [Fact]
    public async Task A_channel_opened_again_right_after_its_close_stays_open_and_exchanges()
    {
        await using var echo = new EchoListener();
        var library = Drivers.Load(TcpFolder, "CHAN_TYPE_TCP", new TestRuntime());
        using var channel = Drivers.CreateChannel(library,
            ("CHAN_TYPE_TCP_OP_IP_ADDRESS", "127.0.0.1"), ("CHAN_TYPE_TCP_OP_IP_PORT", echo.EndPoint.Port.ToString()));
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));

        Assert.True(channel.Open(timeout.Token));
        // As a device closes and opens its channel between two pages, a few times over: the close
        // still finishing in the background must not drop the new connection.
        for (byte i = 0; i < 20; i++)
        {
            channel.Close();
            Assert.True(channel.Open(timeout.Token));
            // The pause lets the previous close run to its end; it must not close the new
            // connection.
            await Task.Delay(20);
            Assert.True(channel.IsOpen);
            // Each round sends its own byte, so an echo left over from an earlier round would fail
            // the match.
            await channel.WriteAsync([i], timeout.Token);
            Assert.Equal([i], await Drivers.ReadAsync(channel, 1, timeout.Token));
        }
    }

    [Fact]
    public async Task With_7E1_the_wire_carries_even_parity_and_reads_come_back_without_it()
    {
        await using var echo = new EchoListener();
        var library = Drivers.Load(TcpFolder, "CHAN_TYPE_TCP", new TestRuntime());
        using var channel = Drivers.CreateChannel(library, ("CHAN_TYPE_TCP_OP_IP_ADDRESS", "127.0.0.1"),
            ("CHAN_TYPE_TCP_OP_IP_PORT", echo.EndPoint.Port.ToString()), ("CHAN_TYPE_TCP_OP_USE_7E1", "True"));
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));

        Assert.True(channel.Open(timeout.Token));
        await channel.WriteAsync([0x43, 0x41, 0x2F], timeout.Token);
        var reply = await Drivers.ReadAsync(channel, 3, timeout.Token);
        channel.Close();

        // Even parity sets bit 7 when a byte has an odd number of ones. 0x43 has three, so it
        // becomes 0xC3; 0x41 has two and stays; 0x2F has five, so it becomes 0xAF.
        Assert.Equal([0xC3, 0x41, 0xAF], echo.Received);
        // Reads drop the parity bit again.
        Assert.Equal([0x43, 0x41, 0x2F], reply);
    }

    [Fact]
    public void A_port_nothing_listens_on_gives_the_channel_error()
    {
        var runtime = new TestRuntime();
        var library = Drivers.Load(TcpFolder, "CHAN_TYPE_TCP", runtime);
        using var channel = Drivers.CreateChannel(library,
            ("CHAN_TYPE_TCP_OP_IP_ADDRESS", "127.0.0.1"), ("CHAN_TYPE_TCP_OP_IP_PORT", EchoListener.FreePort().ToString()));

        // Open reports the failure by returning false and logging an error, not by throwing.
        Assert.False(channel.Open());
        Assert.False(channel.IsOpen);
        Assert.Contains(runtime.Log, x => x.Level == CeLogLevel.Error);
    }
}

public class Rs232ChannelTests
{
    private const string Rs232Folder = "Oblatia.Hes.Exchanger.Drivers.RS232";

    [Fact]
    public async Task Bytes_go_out_and_come_back_over_a_pseudo_terminal()
    {
        using var terminal = PseudoTerminal.Open();
        // The echo responder runs in the background on the device side of the pseudo-terminal.
        _ = Task.Run(() => new EchoResponder().RunAsync(terminal.Stream, terminal.DevicePath, CancellationToken.None));
        var runtime = new TestRuntime();
        var library = Drivers.Load(Rs232Folder, "CHAN_TYPE_RS232", runtime);
        using var channel = Drivers.CreateChannel(library, ("PortName", terminal.DevicePath));
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        // CR, LF, 0x00 and 0xFF are included, so the port must pass every byte unchanged.
        byte[] request = [0x2F, 0x3F, 0x21, 0x0D, 0x0A, 0x00, 0xFF];

        Assert.True(channel.Open(timeout.Token));
        Assert.Equal(request.Length, await channel.WriteAsync(request, timeout.Token));
        var reply = await Drivers.ReadAsync(channel, request.Length, timeout.Token);
        channel.Close();

        Assert.Equal(request, reply);
        Assert.Equal(request, runtime.Sent);
        Assert.Equal(request, runtime.Received);
        // Unlike TCP, the serial port is closed as soon as Close returns.
        Assert.False(channel.IsOpen);
    }

    /// <summary>As the CE100 driver opens its channel again before a read within its session.</summary>
    [Fact]
    public async Task A_port_opened_again_while_open_stays_open_and_exchanges()
    {
        using var terminal = PseudoTerminal.Open();
        _ = Task.Run(() => new EchoResponder().RunAsync(terminal.Stream, terminal.DevicePath, CancellationToken.None));
        var library = Drivers.Load(Rs232Folder, "CHAN_TYPE_RS232", new TestRuntime());
        using var channel = Drivers.CreateChannel(library, ("PortName", terminal.DevicePath));
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));

        Assert.True(channel.Open(timeout.Token));
        // A second Open on an open port returns true and keeps the port in use.
        Assert.True(channel.Open(timeout.Token));
        await channel.WriteAsync([0x2F, 0x3F], timeout.Token);
        Assert.Equal([0x2F, 0x3F], await Drivers.ReadAsync(channel, 2, timeout.Token));
        channel.Close();
    }

    [Fact]
    public void A_port_that_does_not_exist_gives_the_channel_error()
    {
        var runtime = new TestRuntime();
        var library = Drivers.Load(Rs232Folder, "CHAN_TYPE_RS232", runtime);
        using var channel = Drivers.CreateChannel(library, ("PortName", "/dev/ttyNoSuchPort"));

        Assert.False(channel.Open());
        // The logged error must name the port that failed.
        Assert.Contains(runtime.Log, x => x.Level == CeLogLevel.Error && x.Message.Contains("/dev/ttyNoSuchPort"));
    }
}

public class DalnovoChannelTests
{
    private const string DalnovoFolder = "Oblatia.Hes.Exchanger.Drivers.DALNOVO";
    /// <summary>
    /// Port 0 lets the system pick a free port for the relay.
    /// </summary>
    private static readonly IPEndPoint Loopback = new(IPAddress.Loopback, 0);

    [Fact]
    public async Task Bytes_go_through_the_relay_to_the_meter_and_back()
    {
        await using var meter = new EchoListener();
        await using var relay = new RelayServer(Loopback, meter.EndPoint);
        relay.Start();
        var runtime = new TestRuntime();
        var library = Drivers.Load(DalnovoFolder, "CHAN_TYPE_DALNOVO", runtime);
        using var channel = Drivers.CreateChannel(library, ("CHAN_TYPE_DALNOVO_OP_IP_ADDRESS", "127.0.0.1"),
            ("CHAN_TYPE_DALNOVO_OP_IP_PORT", relay.LocalEndPoint.Port.ToString()), ("CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS", "0.0.0.7"));
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        byte[] request = [0x7E, 0xA0, 0xF0, 0x02, 0xF0, 0x03, 0x7E];

        // On failure, the assertion message lists the exceptions the runtime received.
        Assert.True(channel.Open(timeout.Token), string.Join("; ", runtime.Exceptions.Select(x => x.Message)));
        await channel.WriteAsync(request, timeout.Token);
        var reply = await Drivers.ReadAsync(channel, request.Length, timeout.Token);
        channel.Close();

        // The meter receives the request exactly as written, with nothing the relay exchange adds.
        Assert.Equal(request, meter.Received);
        Assert.Equal(request, reply);
        Assert.Empty(runtime.Exceptions);
        Assert.False(channel.IsOpen);
    }

    [Fact]
    public async Task A_reply_that_comes_in_two_packets_is_read_whole_when_read_late()
    {
        using var meter = new TcpListener(IPAddress.Loopback, 0);
        meter.Start();
        // The meter answers in two writes 100 ms apart; a read of five bytes must join them.
        _ = Task.Run(async () =>
        {
            using var device = await meter.AcceptTcpClientAsync();
            var stream = device.GetStream();
            // The request is read before any answer is written.
            await stream.ReadAsync(new byte[64]);
            await stream.WriteAsync(new byte[] { 1, 2, 3 });
            await Task.Delay(100);
            await stream.WriteAsync(new byte[] { 4, 5 });
        });
        await using var relay = new RelayServer(Loopback, (IPEndPoint)meter.LocalEndpoint);
        relay.Start();
        var library = Drivers.Load(DalnovoFolder, "CHAN_TYPE_DALNOVO", new TestRuntime());
        using var channel = Drivers.CreateChannel(library, ("CHAN_TYPE_DALNOVO_OP_IP_ADDRESS", "127.0.0.1"),
            ("CHAN_TYPE_DALNOVO_OP_IP_PORT", relay.LocalEndPoint.Port.ToString()), ("CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS", "0.0.0.7"));
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));

        Assert.True(channel.Open(timeout.Token));
        await channel.WriteAsync([0x10], timeout.Token);
        // The read starts only after both packets have arrived, so data held from both must be
        // returned whole.
        await Task.Delay(500);
        var reply = await Drivers.ReadAsync(channel, 5, timeout.Token);
        channel.Close();

        Assert.Equal([1, 2, 3, 4, 5], reply);
    }

    [Fact]
    public async Task A_refused_logon_fails_the_open_with_the_servers_error()
    {
        await using var meter = new EchoListener();
        // The relay demands these credentials, and the channel below sends a different password.
        await using var relay = new RelayServer(Loopback, meter.EndPoint, "operator", "secret");
        relay.Start();
        var runtime = new TestRuntime();
        var library = Drivers.Load(DalnovoFolder, "CHAN_TYPE_DALNOVO", runtime);
        using var channel = Drivers.CreateChannel(library, ("CHAN_TYPE_DALNOVO_OP_IP_ADDRESS", "127.0.0.1"),
            ("CHAN_TYPE_DALNOVO_OP_IP_PORT", relay.LocalEndPoint.Port.ToString()), ("CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS", "0.0.0.7"),
            ("CHAN_TYPE_DALNOVO_OP_SERVER_USER_NAME", "operator"), ("CHAN_TYPE_DALNOVO_OP_SERVER_PASSWORD", "wrong"));

        Assert.False(channel.Open());
        // The server's own error text must reach the runtime's exceptions.
        Assert.Contains(runtime.Exceptions, x => x.Message.Contains("Неверный пользователь или пароль"));
        // After a refused logon, nothing is forwarded to the meter.
        Assert.Empty(meter.Received);
    }

    [Fact]
    public void A_port_nothing_listens_on_gives_the_channel_error()
    {
        var runtime = new TestRuntime();
        var library = Drivers.Load(DalnovoFolder, "CHAN_TYPE_DALNOVO", runtime);
        using var channel = Drivers.CreateChannel(library, ("CHAN_TYPE_DALNOVO_OP_IP_ADDRESS", "127.0.0.1"),
            ("CHAN_TYPE_DALNOVO_OP_IP_PORT", EchoListener.FreePort().ToString()), ("CHAN_TYPE_DALNOVO_OP_DEVICE_SYSTEM_ADDRESS", "0.0.0.7"));

        Assert.False(channel.Open());
        Assert.False(channel.IsOpen);
        // This channel reports the failure through exceptions given to the runtime.
        Assert.NotEmpty(runtime.Exceptions);
    }
}
