using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace DlmsUi.Tests;

/// <summary>
/// The CE207 (002), CE307 (003) and CE310 (049) jobs through their device UI libraries (their own
/// data and journal pages, the shared DLMS pages) as the program loads them, each device in its
/// SPODES v4 version on a TCP channel to the meter stand-in (mode dlms). A CE310 is polled by the
/// CE308 driver, so its stand-in is a CE308.
/// </summary>
public class Ce207Ce307Ce310Tests
{
    public static TheoryData<string, string, string> Libraries => new()
    {
        { "002_OblatiaAdminToolsLibs", "CE207", "CE207" },
        { "003_OblatiaAdminToolsLibs", "CE307", "CE307" },
        { "049_OblatiaAdminToolsLibs", "CE310", "CE308" },
    };

    private sealed record Meter(VersionHost Host, DlmsResponder Responder, UiDevice Device) : IAsyncDisposable
    {
        public ValueTask DisposeAsync() => Host.DisposeAsync();
    }

    private static async Task<Meter> Open(string folder, string device, string meterType)
    {
        var responder = new DlmsResponder(meterType);
        var host = new VersionHost(folder, $"DL_UI_{device}", $"{device} (SPODES v4)", responder,
            Host.Drivers[meterType].Folder, "037_OblatiaHesExchangerDriversDlms");
        var meter = host.CreateDevice();
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        return new Meter(host, responder, meter);
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task The_information_and_current_data_pages_show_the_meters_values(string folder, string device, string meterType)
    {
        await using var x = await Open(folder, device, meterType);
        var meter = x.Device;

        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Read)).ResultCode);
        Assert.Equal(meterType[2..] + "000001", meter.Parameter(information, "AT_SERIAL_NUMBER_PARAMETER").Values[0].Value);
        Assert.Equal(meterType + ".1", meter.Parameter(information, "AT_DEVICE_TYPE_PARAMETER").Values[0].Value);

        var current = meter.Node("AT_LIB_NODE_CURRENT");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(current, DeviceActionType.Read)).ResultCode);
        var store = ((MeasurementPageData)current.PageObj!.Data!).Store;
        Assert.Equal(112345d, store.Single(x => x.PhysType!.Symbol == "PHT_WAI").Value);
        Assert.Equal(212345d, store.Single(x => x.PhysType!.Symbol == "PHT_WAE").Value);
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task The_journal_of_the_librarys_config_shows_the_meters_entries(string folder, string device, string meterType)
    {
        await using var x = await Open(folder, device, meterType);
        var node = x.Device.Node("AT_LIB_JOURNALS");
        var data = (JournalPageData)node.PageObj!.Data!;
        data.ReadDataStrategy = ReadDataStrategy.Depth;
        ((ReadDataStrategySettingDepth)data.ReadSettings[ReadDataStrategy.Depth]).Depth = 3;

        Assert.Equal(ResultCode.Ok, (await x.Device.Exchange(node, DeviceActionType.Read)).ResultCode);

        var journal = Assert.Single(data.Journals);
        Assert.Equal("ET_SPODES_0.0.99.98.0.255", journal.Symbol);
        // The reader fills the records on a thread of its own.
        for (var i = 0; i < 50 && journal.Data.Count == 0; i++)
            await Task.Delay(100);
        Assert.Equal(["2", "1"], journal.Data.Select(x => x.Parameters["EP_SPODES_0.0.96.11.0.255"].Value));
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task The_profile_interval_is_written_and_read_back(string folder, string device, string meterType)
    {
        await using var x = await Open(folder, device, meterType);
        var other = x.Device.Node("AT_LIB_NODE_OTHER");
        var interval = x.Device.Parameter(other, "AT_PROFILE_CONFIG_INTERVAL");

        await x.Device.Exchange(other, DeviceActionType.Read, interval);
        Assert.Equal("Interval_1800", ((ParameterItem)interval.Values[0].Value!).Symbol);

        interval.Values[0].Value = interval.Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == "Interval_300");
        Assert.Equal(ResultCode.Ok, (await x.Device.Exchange(other, DeviceActionType.Write, interval)).ResultCode);
        interval.Values[0].Value = null;
        await x.Device.Exchange(other, DeviceActionType.Read, interval);

        Assert.Equal("Interval_300", ((ParameterItem)interval.Values[0].Value!).Symbol);
        Assert.Equal(300u, x.Responder.Meter.Objects.Find("1.0.0.8.4.255").Get(2));
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task A_profile_interval_the_meter_has_not_is_refused_before_anything_is_sent(string folder, string device, string meterType)
    {
        await using var x = await Open(folder, device, meterType);
        var other = x.Device.Node("AT_LIB_NODE_OTHER");
        var interval = x.Device.Parameter(other, "AT_PROFILE_CONFIG_INTERVAL");

        interval.Values[0].Value = new ParameterItem("Interval_45", "45", "45 s");
        await x.Device.Exchange(other, DeviceActionType.Write, interval);

        Assert.Equal(ParameterExecutionState.Invalid, interval.ExecState);
        Assert.Empty(x.Host.Session.Written);
        Assert.Equal(1800u, x.Responder.Meter.Objects.Find("1.0.0.8.4.255").Get(2));
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task The_relay_commands_and_set_time_reach_the_meter(string folder, string device, string meterType)
    {
        await using var x = await Open(folder, device, meterType);
        var meter = x.Device;
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var load = meter.Parameter(commands, "AT_COMMAND_DIRECT_LOAD_RELAY");
        var relay = x.Responder.Meter.Objects.Find("0.0.96.3.10.255");

        load.Values[0].Value = 1; // turn off
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, load)).ResultCode);
        Assert.Equal(false, relay.Get(2));
        load.Values[0].Value = 0; // turn on
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, load)).ResultCode);
        Assert.Equal(true, relay.Get(2));

        // The meter's clock is put years off first, in a session of its own.
        await x.Host.Session.OpenSoft(default);
        await x.Host.Session.Invoke("FUNC_SET_TIME", new DateTime(2020, 1, 2, 3, 4, 5));
        await x.Host.Session.CloseSoft(default);
        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        information.PageObj!.Commands.Single(x => x.Symbol == "SetTimeCommand").State = AtCommandState.Edited;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Write)).ResultCode);
        await meter.Exchange(information, DeviceActionType.Read);

        var delta = TimeSpan.Parse(meter.Parameter(information, "AT_DATE_TIME_DELTA").Values[1].Value!.ToString()!, System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(delta.TotalSeconds, 0, 30);
    }
}
