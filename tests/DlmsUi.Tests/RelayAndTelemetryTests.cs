using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The relay and telemetry pages of a DLMS meter (signal relays, their arbitrators, the events relay response)
/// and the relay commands, through the shared DLMS pages of Oblatia.AdminTools.Libs.CEDLMSMeterShared to the meter stand-in, each device in its
/// SPODES v4 version. The driver checks the relay before a page's exchange (FUNC_CHECK_RELAY).
/// </summary>
public class RelayAndTelemetryTests
{
    [Fact]
    public async Task A_signal_relay_page_reads_its_arbitrator_and_a_permission_written_reads_back()
    {
        await using var host = VersionHost.Dlms("CE308", out var stand);
        var meter = await host.Open();
        var page = meter.Node("AT_LIB_NODE_RELAY_SIGNAL_1");
        var manual = meter.Parameter(page, "AT_RELAY_SIGNAL_1_ARBITR_MANUAL");
        var local1 = meter.Parameter(page, "AT_RELAY_SIGNAL_1_ARBITR_LOCAL_1");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);
        // Manual: both actions permitted, weight 1, last request a disconnection; local 1: weight 2, no request.
        Assert.Equal([true, true, 1, 1, 0], manual.Values.Select(x => x.Value));
        Assert.Equal([true, true, 2, 2, 2], local1.Values.Select(x => x.Value));

        manual.Values[1].Value = false;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write)).ResultCode);
        manual.Values[1].Value = null;
        await meter.Exchange(page, DeviceActionType.Read);

        Assert.Equal(false, manual.Values[1].Value);
        Assert.Equal("10", ((Gurux.DLMS.GXArray)stand.Meter.Objects.Find("0.1.96.3.20.255").Get(3))[0]!.ToString());
        Assert.DoesNotContain(host.Runtime.Log, x => x.Message.Contains("Log_UnsupportedObject"));
    }

    [Fact]
    public async Task The_events_relay_response_reads_the_load_relays_events_and_a_change_written_reads_back()
    {
        await using var host = VersionHost.Dlms("CE308", out var stand);
        var meter = await host.Open();
        var page = meter.Node("AT_LIB_NODE_RELAY_AND_TELEMETRY_GENERAL");
        var terminal = meter.Parameter(page, "AT_EVENT_RELAY_RESPONCE_TERMINAL_BLOCK_COVER_OPENING");
        var @case = meter.Parameter(page, "AT_EVENT_RELAY_RESPONCE_CASE_COVER_OPENING");
        string[]? Relays(Parameter p) => (p.Values[0].Value as object[])?.OfType<ParameterItem>().Select(x => x.Symbol).ToArray();

        // The load relay reacts to both cover openings, the signal relays to none.
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);
        var loadRelay = Assert.Single(Relays(terminal)!);
        Assert.Equal([loadRelay], Relays(@case));

        // The case cover opening no longer disconnects the load relay.
        @case.Values[0].Value = Array.Empty<object>();
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write)).ResultCode);
        terminal.Values[0].Value = @case.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read);

        Assert.Equal([loadRelay], Relays(terminal));
        Assert.Empty(Relays(@case)!);
        Assert.Equal((byte)1, stand.Meter.Objects.Find("0.0.97.98.11.255").Get(2));
    }

    [Fact]
    public async Task Closing_a_signal_relays_contacts_and_clearing_its_arbiter_change_what_a_later_read_shows()
    {
        await using var host = VersionHost.Dlms("CE308", out var stand);
        var meter = await host.Open();
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var direct = meter.Parameter(commands, "AT_COMMAND_DIRECT_SIGNAL1_RELAY");
        var clear = commands.AllParameters.Single(x => x.Symbol.StartsWith("COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_")
            && Enum.Parse<RelayType>(x.Symbol["COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_".Length..]) == RelayType.SIGNALRELAY1);

        direct.Values[0].Value = 2; // close the contacts
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, direct)).ResultCode);
        Assert.Equal((byte)1, stand.Meter.Objects.Find("0.0.96.3.2.255").Get(2));
        await host.Session.OpenSoft(default);
        Assert.Contains("\"RelaySignal1\":true", await host.Session.ReadState("ST_DISCRETE_OUTPUT", default));
        await host.Session.CloseSoft(default);

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, clear)).ResultCode);
        var page = meter.Node("AT_LIB_NODE_RELAY_SIGNAL_1");
        var manual = meter.Parameter(page, "AT_RELAY_SIGNAL_1_ARBITR_MANUAL");
        await meter.Exchange(page, DeviceActionType.Read, manual);
        Assert.Equal(2, manual.Values[4].Value); // no last request
        Assert.Equal((byte)0, stand.Meter.Objects.Find("0.1.96.3.20.255").Get(6));
    }
}
