using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace DlmsUi.Tests;

/// <summary>
/// The port rows of the Interfaces page (protocol, address, speed, HDLC timeouts, TCP/UDP timeout) of the ports the
/// meter's model word offers (optical port and RS-485 1), SPODES v4, through the device's driver to the stand-in.
/// </summary>
public class InterfacePortsTests
{
    private static readonly string[] Rows = ["PROTOCOL", "DLMS_ADDRESS", "SPEED", "HDLC_TIMEOUT", "HDLC_INTERCHARACTER_TIMEOUT", "TCP_UDP_TIMEOUT"];

    /// <summary>The drivers of CE208 (CE307's device), CE308 and CE401 each with their own object list.</summary>
    [Theory, InlineData("CE208"), InlineData("CE308"), InlineData("CE401")]
    public async Task The_port_rows_of_the_optical_port_and_RS485_1_show_the_meters_values(string device)
    {
        var (host, meter, _) = await VersionHost.OpenDlms(device);
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_INTERFACES");
        var rows = new[] { "OPTO", "COM1" }.SelectMany(p => Rows.Select(r => meter.Parameter(page, $"AT_INTERFACES_{p}_{r}"))).ToArray();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, rows)).ResultCode);

        Assert.Equal(new object[] { 0, (ushort)16, 5, (ushort)60, (ushort)25, (ushort)180, 1, (ushort)17, 5, (ushort)61, (ushort)26, (ushort)181 },
            rows.Select(x => x.Values[0].Value));
    }

    [Fact]
    public async Task A_speed_and_timeouts_written_to_RS485_1_read_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_INTERFACES");
        var speed = meter.Parameter(page, "AT_INTERFACES_COM1_SPEED");
        var hdlc = meter.Parameter(page, "AT_INTERFACES_COM1_HDLC_TIMEOUT");
        var tcp = meter.Parameter(page, "AT_INTERFACES_COM1_TCP_UDP_TIMEOUT");

        speed.Values[0].Value = 6;
        hdlc.Values[0].Value = 100;
        tcp.Values[0].Value = 300;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, speed, hdlc, tcp)).ResultCode);
        speed.Values[0].Value = hdlc.Values[0].Value = tcp.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, speed, hdlc, tcp);

        Assert.Equal(new object[] { 6, (ushort)100, (ushort)300 }, new[] { speed, hdlc, tcp }.Select(x => x.Values[0].Value));
        Assert.Equal((ushort)100, stand.Meter.Objects.Find("0.1.22.0.0.255").Get(8));
    }
}
