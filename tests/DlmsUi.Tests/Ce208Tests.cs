using Oblatia.AdminTools.DataModel;

namespace DlmsUi.Tests;

/// <summary>
/// The CE208 jobs through its device UI library (044, with the shared DLMS pages) as the program loads
/// it, on a TCP channel to the meter stand-in (mode dlms, METER_DLMS_TYPE CE208).
/// </summary>
public class Ce208Tests
{
    private const string V4 = "CE208 (SPODES v4)";

    private static Host Ce208() => new("044_OblatiaAdminToolsLibsCEDLMSMeter", "DL_UI_CE208", "CE208");

    private static async Task<UiDevice> Open(Host host)
    {
        var meter = host.CreateDevice(V4);
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        return meter;
    }

    [Fact]
    public async Task The_information_and_current_data_pages_show_the_meters_values()
    {
        await using var host = Ce208();
        var meter = await Open(host);

        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Read)).ResultCode);
        Assert.Equal("208000001", meter.Parameter(information, "AT_SERIAL_NUMBER_PARAMETER").Values[0].Value);
        Assert.Equal("CE208.1", meter.Parameter(information, "AT_DEVICE_TYPE_PARAMETER").Values[0].Value);
        Assert.Equal("11.1.2081.1.0.0", meter.Parameter(information, "AT_FIRMWARE_PARAMETER").Values[0].Value);
        Assert.Equal("230", meter.Parameter(information, "AT_NOMINAL_VOLTAGE_PARAMETER").Values[0].Value);

        var current = meter.Node("AT_LIB_NODE_CURRENT");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(current, DeviceActionType.Read)).ResultCode);
        var store = ((MeasurementPageData)current.PageObj!.Data!).Store;
        Assert.Equal(112345d, store.Single(x => x.PhysType!.Symbol == "PHT_WAI").Value);
        Assert.Equal(212345d, store.Single(x => x.PhysType!.Symbol == "PHT_WAE").Value);
    }

    [Fact]
    public async Task A_journal_read_for_the_last_days_shows_the_meters_entries()
    {
        await using var host = Ce208();
        var meter = await Open(host);
        var node = meter.Node("AT_LIB_JOURNALS");
        var data = (JournalPageData)node.PageObj!.Data!;
        data.ReadDataStrategy = ReadDataStrategy.Depth;
        ((ReadDataStrategySettingDepth)data.ReadSettings[ReadDataStrategy.Depth]).Depth = 3;

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);

        var journal = Assert.Single(data.Journals);
        Assert.Equal("ET_SPODES_0.0.99.98.0.255", journal.Symbol);
        // The reader fills the records on a thread of its own.
        for (var i = 0; i < 50 && journal.Data.Count == 0; i++)
            await Task.Delay(100);
        Assert.Equal(["2", "1"], journal.Data.Select(x => x.Parameters["EP_SPODES_0.0.96.11.0.255"].Value));
    }

    [Fact]
    public async Task The_profile_interval_is_written_and_read_back()
    {
        await using var host = Ce208();
        var meter = await Open(host);
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var interval = meter.Parameter(other, "AT_PROFILE_CONFIG_INTERVAL");

        await meter.Exchange(other, DeviceActionType.Read, interval);
        Assert.Equal("Interval_1800", ((ParameterItem)interval.Values[0].Value!).Symbol);

        interval.Values[0].Value = interval.Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == "Interval_900");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Write, interval)).ResultCode);
        interval.Values[0].Value = null;
        await meter.Exchange(other, DeviceActionType.Read, interval);

        Assert.Equal("Interval_900", ((ParameterItem)interval.Values[0].Value!).Symbol);
        Assert.Equal(900u, host.Responder.Meter.Objects.Find("1.0.0.8.4.255").Get(2));
    }

    [Fact]
    public async Task An_interval_the_meter_has_not_is_refused_before_anything_is_sent()
    {
        await using var host = Ce208();
        var meter = await Open(host);
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var interval = meter.Parameter(other, "AT_PROFILE_CONFIG_INTERVAL");

        interval.Values[0].Value = new ParameterItem("Interval_45", "45", "45 s");
        await meter.Exchange(other, DeviceActionType.Write, interval);

        Assert.Equal(ParameterExecutionState.Invalid, interval.ExecState);
        Assert.Empty(host.Session.Written);
        Assert.Equal(1800u, host.Responder.Meter.Objects.Find("1.0.0.8.4.255").Get(2));
    }

    [Fact]
    public async Task The_relay_commands_and_set_time_reach_the_meter()
    {
        await using var host = Ce208();
        var meter = await Open(host);
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var load = meter.Parameter(commands, "AT_COMMAND_DIRECT_LOAD_RELAY");
        var relay = host.Responder.Meter.Objects.Find("0.0.96.3.10.255");

        load.Values[0].Value = 1; // turn off
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, load)).ResultCode);
        Assert.Equal(false, relay.Get(2));
        load.Values[0].Value = 0; // turn on
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, load)).ResultCode);
        Assert.Equal(true, relay.Get(2));
        Assert.Equal(ParameterExecutionState.Success, load.ExecState);

        // The meter's clock is put years off first, in a session of its own.
        await host.Session.OpenSoft(default);
        await host.Session.Invoke("FUNC_SET_TIME", new DateTime(2020, 1, 2, 3, 4, 5));
        await host.Session.CloseSoft(default);
        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        async Task<double> ClockDelta()
        {
            await meter.Exchange(information, DeviceActionType.Read);
            // The page shows the difference without its sign.
            return TimeSpan.Parse(meter.Parameter(information, "AT_DATE_TIME_DELTA").Values[1].Value!.ToString()!, System.Globalization.CultureInfo.InvariantCulture).TotalSeconds;
        }
        Assert.True(await ClockDelta() > 1e7);

        information.PageObj!.Commands.Single(x => x.Symbol == "SetTimeCommand").State = AtCommandState.Edited;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Write)).ResultCode);
        Assert.InRange(await ClockDelta(), 0, 30);
    }

    [Fact]
    public async Task The_tree_holds_the_shared_pages_of_the_devices_version()
    {
        await using var host = Ce208();
        TreeNode[] Nodes(string version) => host.CreateDevice(version).Device.DeviceData.TreeNodes.SelectMany(x => x.Flatten).ToArray();

        var v4 = Nodes(V4);
        var v2 = Nodes("CE208 (SPODES v2)");

        // Shared pages without versions, shared pages naming CE208, and the library's own pages.
        Assert.All(["AT_LIB_NODE_INFORMATION", "AT_LIB_NODE_COMMANDS", "AT_LIB_NODE_TIME", "AT_LIB_NODE_DISPLAY_BY_GROUPS", "AT_LIB_JOURNALS"],
            symbol => Assert.NotNull(v4.Single(x => x.Symbol == symbol).PageObj));
        // Pages of SPODES v4 only, and of CE401 only.
        Assert.Contains(v4, x => x.Symbol == "AT_LIB_NODE_INITIATIVE_MESSAGES_1");
        Assert.DoesNotContain(v2, x => x.Symbol == "AT_LIB_NODE_INITIATIVE_MESSAGES_1");
        Assert.DoesNotContain(v4, x => x.Symbol == "AT_LIB_NODE_TELEMETRY");
    }
}
