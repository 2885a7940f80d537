using Oblatia.AdminTools.DataModel;

namespace DlmsUi.Tests;

/// <summary>
/// The CE308 (004), CE210 (045) and CE401 (050) jobs through their device UI libraries (their own data and
/// journal pages, the shared DLMS pages) as the program loads them, on a TCP channel to the meter stand-in
/// (mode dlms) of the same type, each device in its SPODES v4 version.
/// </summary>
public class Ce308Ce210Ce401Tests
{
    public static TheoryData<string, string, string> Libraries => new()
    {
        { "004_OblatiaAdminToolsLibsCE308Pages", "DL_UI_CE308", "CE308" },
        { "045_OblatiaAdminToolsLibs", "DL_UI_CE210", "CE210" },
        { "050_OblatiaAdminToolsLibs", "DL_UI_CE401", "CE401" },
    };

    /// <summary>The devices whose commands page holds the load relay (CE401's holds the registration commands instead).</summary>
    public static TheoryData<string, string, string> WithLoadRelay => new()
    {
        { "004_OblatiaAdminToolsLibsCE308Pages", "DL_UI_CE308", "CE308" },
        { "045_OblatiaAdminToolsLibs", "DL_UI_CE210", "CE210" },
    };

    private static async Task<UiDevice> Open(Host host, string type)
    {
        var meter = host.CreateDevice($"{type} (SPODES v4)");
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        return meter;
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task The_information_and_current_data_pages_show_the_meters_values(string folder, string library, string type)
    {
        await using var host = new Host(folder, library, type);
        var meter = await Open(host, type);

        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Read)).ResultCode);
        Assert.Equal(type[2..] + "000001", meter.Parameter(information, "AT_SERIAL_NUMBER_PARAMETER").Values[0].Value);
        Assert.Equal(type + ".1", meter.Parameter(information, "AT_DEVICE_TYPE_PARAMETER").Values[0].Value);

        var current = meter.Node("AT_LIB_NODE_CURRENT");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(current, DeviceActionType.Read)).ResultCode);
        var store = ((MeasurementPageData)current.PageObj!.Data!).Store;
        Assert.Equal(112345d, store.Single(x => x.PhysType!.Symbol == "PHT_WAI").Value);
        Assert.Equal(212345d, store.Single(x => x.PhysType!.Symbol == "PHT_WAE").Value);
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task The_journal_of_the_librarys_config_shows_the_meters_entries(string folder, string library, string type)
    {
        await using var host = new Host(folder, library, type);
        var meter = await Open(host, type);
        var node = meter.Node("AT_LIB_JOURNALS");
        var data = (JournalPageData)node.PageObj!.Data!;
        data.ReadDataStrategy = ReadDataStrategy.Depth;
        ((ReadDataStrategySettingDepth)data.ReadSettings[ReadDataStrategy.Depth]).Depth = 3;

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);

        var journal = Assert.Single(data.Journals);
        Assert.Equal("ET_SPODES_0.0.99.98.0.255", journal.Symbol);
        for (var i = 0; i < 50 && journal.Data.Count == 0; i++)
            await Task.Delay(100);
        Assert.Equal(["2", "1"], journal.Data.Select(x => x.Parameters["EP_SPODES_0.0.96.11.0.255"].Value));
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task The_profile_interval_is_written_and_read_back(string folder, string library, string type)
    {
        await using var host = new Host(folder, library, type);
        var meter = await Open(host, type);
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var interval = meter.Parameter(other, "AT_PROFILE_CONFIG_INTERVAL");

        await meter.Exchange(other, DeviceActionType.Read, interval);
        Assert.Equal("Interval_1800", ((ParameterItem)interval.Values[0].Value!).Symbol);

        interval.Values[0].Value = interval.Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == "Interval_600");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Write, interval)).ResultCode);
        interval.Values[0].Value = null;
        await meter.Exchange(other, DeviceActionType.Read, interval);

        Assert.Equal("Interval_600", ((ParameterItem)interval.Values[0].Value!).Symbol);
        Assert.Equal(600u, host.Responder.Meter.Objects.Find("1.0.0.8.4.255").Get(2));
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task A_profile_interval_the_meter_has_not_is_refused_before_anything_is_sent(string folder, string library, string type)
    {
        await using var host = new Host(folder, library, type);
        var meter = await Open(host, type);
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var interval = meter.Parameter(other, "AT_PROFILE_CONFIG_INTERVAL");

        interval.Values[0].Value = new ParameterItem("Interval_45", "45", "45 s");
        await meter.Exchange(other, DeviceActionType.Write, interval);

        Assert.Equal(ParameterExecutionState.Invalid, interval.ExecState);
        Assert.Empty(host.Session.Written);
        Assert.Equal(1800u, host.Responder.Meter.Objects.Find("1.0.0.8.4.255").Get(2));
    }

    [Theory]
    [MemberData(nameof(WithLoadRelay))]
    public async Task The_load_relay_is_turned_off_and_on_from_the_commands_page(string folder, string library, string type)
    {
        await using var host = new Host(folder, library, type);
        var meter = await Open(host, type);
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var load = meter.Parameter(commands, "AT_COMMAND_DIRECT_LOAD_RELAY");
        var relay = host.Responder.Meter.Objects.Find("0.0.96.3.10.255");

        load.Values[0].Value = 1;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, load)).ResultCode);
        Assert.Equal(false, relay.Get(2));
        load.Values[0].Value = 0;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, load)).ResultCode);
        Assert.Equal(true, relay.Get(2));
        Assert.Equal(ParameterExecutionState.Success, load.ExecState);
    }

    [Theory]
    [MemberData(nameof(Libraries))]
    public async Task The_set_time_command_of_the_information_page_sets_the_meters_clock(string folder, string library, string type)
    {
        await using var host = new Host(folder, library, type);
        var meter = await Open(host, type);
        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        // The meter's clock put years back, in a session of its own as a page exchange opens one.
        await host.Session.OpenSoft(default);
        await host.Session.Invoke("FUNC_SET_TIME", new DateTime(2020, 1, 2, 3, 4, 5));
        await host.Session.CloseSoft(default);
        await meter.Exchange(information, DeviceActionType.Read);
        Assert.True(Delta(meter, information).TotalDays > 365);

        information.PageObj!.Commands.Single(x => x.Symbol == "SetTimeCommand").State = AtCommandState.Edited;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Write)).ResultCode);
        await meter.Exchange(information, DeviceActionType.Read);

        Assert.InRange(Delta(meter, information).TotalSeconds, -30, 30);
    }

    /// <summary>The host's time less the meter's, as the information page shows it.</summary>
    private static TimeSpan Delta(UiDevice meter, TreeNode information)
        => TimeSpan.Parse(meter.Parameter(information, "AT_DATE_TIME_DELTA").Values[3].Value!.ToString()!, System.Globalization.CultureInfo.InvariantCulture);
}
