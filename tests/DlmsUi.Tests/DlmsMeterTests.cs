using System.Globalization;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The jobs of the seven DLMS meters through their device UI libraries (their own pages and the shared
/// DLMS pages of Oblatia.AdminTools.Libs.CEDLMSMeterShared) as the program loads them, each device in its SPODES v4 version on a TCP channel
/// to the meter stand-in (mode dlms) of its type. A CE310 is polled by the CE308 driver, so its stand-in
/// is a CE308.
/// </summary>
public class DlmsMeterTests
{
    /// <summary>Device -> a profile interval of its list other than the stand-in's 1800 s.</summary>
    private static readonly Dictionary<string, int> Intervals = new()
    {
        ["CE207"] = 300, ["CE208"] = 900, ["CE210"] = 600, ["CE307"] = 300, ["CE308"] = 600, ["CE310"] = 300, ["CE401"] = 600,
    };

    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310"), InlineData("CE401")]
    public async Task The_information_and_current_data_pages_show_the_meters_values(string device)
    {
        await using var host = VersionHost.Dlms(device, out _);
        var meter = await host.Open();
        var type = VersionHost.Folders[device].MeterType;

        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        // No parameter list is given, so Exchange ticks every parameter of the page before
        // reading.
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Read)).ResultCode);
        Assert.Equal(type[2..] + "000001", meter.Parameter(information, "AT_SERIAL_NUMBER_PARAMETER").Values[0].Value);
        Assert.Equal(type + ".1", meter.Parameter(information, "AT_DEVICE_TYPE_PARAMETER").Values[0].Value);
        Assert.Equal($"11.1.{type[2..]}1.1.0.0", meter.Parameter(information, "AT_FIRMWARE_PARAMETER").Values[0].Value);
        Assert.Equal("230", meter.Parameter(information, "AT_NOMINAL_VOLTAGE_PARAMETER").Values[0].Value);

        var current = meter.Node("AT_LIB_NODE_CURRENT");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(current, DeviceActionType.Read)).ResultCode);
        // Current values are not parameters; they sit in the page's measurement store and are
        // found by physical type symbol, with Single failing on a missing or duplicated entry.
        var store = ((MeasurementPageData)current.PageObj!.Data!).Store;
        Assert.Equal(112345d, store.Single(x => x.PhysType!.Symbol == "PHT_WAI").Value);
        Assert.Equal(212345d, store.Single(x => x.PhysType!.Symbol == "PHT_WAE").Value);
    }

    /// <summary>
    /// The page offers the eight journals (0.0.99.98.N.255, N = 0 voltage ... 7); two chosen are read whole, in an
    /// interval and to a depth of a day back from now, each showing only its events (time and code) in range.
    /// </summary>
    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310"), InlineData("CE401")]
    public async Task The_journals_read_whole_in_an_interval_and_for_the_last_day_show_the_meters_entries_in_range(string device)
    {
        // Taken one second before the host opens, so it gives slack to the lower bounds of the
        // event times checked below.
        var started = DateTime.Now.AddSeconds(-1);
        await using var host = VersionHost.Dlms(device, out _);
        var meter = await host.Open();
        var node = meter.Node("AT_LIB_JOURNALS");
        var data = (JournalPageData)node.PageObj!.Data!;
        // The journals come in the order 0 to 7, and the choice of indexes 1 and 4 below relies on
        // that order.
        Assert.Equal(Enumerable.Range(0, 8).Select(n => $"ET_SPODES_0.0.99.98.{n}.255"), data.Journals.Select(x => x.Symbol));
        var chosen = new[] { data.Journals[1], data.Journals[4] };
        // Every journal's selection is set, so only the two chosen ones are read and the others
        // are explicitly deselected.
        foreach (var journal in data.Journals)
            journal.IsSelected = chosen.Contains(journal);

        // The page's default strategy reads the whole journals.
        Assert.Equal(ReadDataStrategy.All, data.ReadDataStrategy);
        // A whole read gives journal 1 the codes 7, 6, 5 and journal 4 the codes 128, 2, 1, in the
        // order the page holds the records.
        Assert.Equal([["7", "6", "5"], ["128", "2", "1"]], await Read(meter, node, chosen));

        data.ReadDataStrategy = ReadDataStrategy.Interval;
        var interval = (ReadDataStrategySettingInterval)data.ReadSettings[ReadDataStrategy.Interval];
        (interval.From, interval.To) = (DateTime.Now.AddHours(-60), DateTime.Now.AddDays(-1));
        // The window from 60 hours back to 24 hours back keeps one record in each journal, 6 and
        // 2, so the other records fall outside it.
        Assert.Equal([["6"], ["2"]], await Read(meter, node, chosen));
        // Record 6 must be about two days old, between two days before the start and two days
        // before now.
        Assert.InRange(chosen[0].Data.Single().Fixed!.Value.LocalDateTime, started.AddDays(-2), DateTime.Now.AddDays(-2));

        // The depth's default: 1 day.
        data.ReadDataStrategy = ReadDataStrategy.Depth;
        // The depth read keeps only 7 and 128, and the next line places both about two hours back.
        Assert.Equal([["7"], ["128"]], await Read(meter, node, chosen));
        Assert.All(chosen, x => Assert.InRange(x.Data.Single().Fixed!.Value.LocalDateTime, started.AddHours(-2), DateTime.Now.AddHours(-2)));
        // Journals left unselected get no records from any of the three reads.
        Assert.All(data.Journals.Except(chosen), x => Assert.Empty(x.Data));
    }

    /// <summary>The journals' event codes after a read; the reader puts the records in on a thread of its own.</summary>
    private static async Task<string?[][]> Read(UiDevice meter, TreeNode node, JournalDescription[] journals)
    {
        // Snapshot of each journal's Data reference; a changed reference is taken as the sign that
        // the reader has put in its new records.
        var before = journals.Select(x => x.Data).ToArray();
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);
        // Polls in 100 ms steps, at most 50 times (about 5 s), while any journal still holds its
        // old collection. After that it goes on with whatever is there, so a late reader shows up
        // as a failed assertion rather than a hang.
        for (var i = 0; i < 50 && journals.Where((x, n) => ReferenceEquals(x.Data, before[n])).Any(); i++)
            await Task.Delay(100);
        // Each record's code is the value stored under the journal's only parameter symbol. Single
        // fails if a journal describes more than one parameter.
        return journals.Select(j => j.Data.Select(x => x.Parameters[j.Parameters.Single().Symbol].Value).ToArray()).ToArray();
    }

    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310"), InlineData("CE401")]
    public async Task The_profile_interval_is_written_and_read_back(string device)
    {
        await using var host = VersionHost.Dlms(device, out var stand);
        var meter = await host.Open();
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var interval = meter.Parameter(other, "AT_PROFILE_CONFIG_INTERVAL");
        var seconds = Intervals[device];

        await meter.Exchange(other, DeviceActionType.Read, interval);
        Assert.Equal("Interval_1800", ((ParameterItem)interval.Values[0].Value!).Symbol);

        // The value must be the editor's own item from ValidValues, matched by symbol; Single
        // throws if the device's list lacks that interval.
        interval.Values[0].Value = interval.Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == $"Interval_{seconds}");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Write, interval)).ResultCode);
        // Cleared so that the value checked afterwards can only come from the read.
        interval.Values[0].Value = null;
        await meter.Exchange(other, DeviceActionType.Read, interval);

        Assert.Equal($"Interval_{seconds}", ((ParameterItem)interval.Values[0].Value!).Symbol);
        Assert.Equal((uint)seconds, stand.Meter.Objects.Find("1.0.0.8.4.255").Get(2));
    }

    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310"), InlineData("CE401")]
    public async Task A_profile_interval_the_meter_has_not_is_refused_before_anything_is_sent(string device)
    {
        await using var host = VersionHost.Dlms(device, out var stand);
        var meter = await host.Open();
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var interval = meter.Parameter(other, "AT_PROFILE_CONFIG_INTERVAL");

        // A 45 s item made by hand, not taken from the editor's list of valid values.
        interval.Values[0].Value = new ParameterItem("Interval_45", "45", "45 s");
        await meter.Exchange(other, DeviceActionType.Write, interval);

        // The parameter ends up Invalid instead of being sent.
        Assert.Equal(ParameterExecutionState.Invalid, interval.ExecState);
        // The session has recorded nothing written, so the value was refused before any request
        // went out.
        Assert.Empty(host.Session.Written);
        Assert.Equal(1800u, stand.Meter.Objects.Find("1.0.0.8.4.255").Get(2));
    }

    /// <summary>The devices whose commands page holds the load relay (CE401's holds the registration commands instead).</summary>
    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310")]
    public async Task The_load_relay_is_turned_off_and_on_from_the_commands_page(string device)
    {
        await using var host = VersionHost.Dlms(device, out var stand);
        var meter = await host.Open();
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var load = meter.Parameter(commands, "AT_COMMAND_DIRECT_LOAD_RELAY");
        var relay = stand.Meter.Objects.Find("0.0.96.3.10.255");

        load.Values[0].Value = 1; // turn off
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, load)).ResultCode);
        // After value 1 the relay attribute reads false, and after value 0 it reads true again.
        Assert.Equal(false, relay.Get(2));
        load.Values[0].Value = 0; // turn on
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, load)).ResultCode);
        Assert.Equal(true, relay.Get(2));
        Assert.Equal(ParameterExecutionState.Success, load.ExecState);
    }

    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310"), InlineData("CE401")]
    public async Task The_set_time_button_of_the_information_page_sets_the_meters_clock(string device)
    {
        await using var host = VersionHost.Dlms(device, out _);
        var meter = await host.Open();
        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        // The meter's clock is put years back first, in a soft session of its own as a page exchange opens one.
        await host.Session.OpenSoft(default);
        // The clock is set to a fixed 2020 date, so the meter is behind by more than a year and
        // Delta comes out negative.
        await host.Session.Invoke("FUNC_SET_TIME", new DateTime(2020, 1, 2, 3, 4, 5));
        await host.Session.CloseSoft(default);
        await meter.Exchange(information, DeviceActionType.Read);
        Assert.True(Delta(meter, information).TotalDays < -365);

        // The window runs a page's command button: the command selected, the page executed.
        information.PageObj!.Commands.Single(x => x.Symbol == "SetTimeCommand").State = AtCommandState.SelectedExecution;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Execute)).ResultCode);
        await meter.Exchange(information, DeviceActionType.Read);

        // After the command the offset must be between 0 and 30 s, which leaves room for the time
        // the exchanges take.
        Assert.InRange(Delta(meter, information).TotalSeconds, 0, 30);
    }

    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310"), InlineData("CE401")]
    public async Task The_correct_time_button_shifts_a_clock_up_to_900_s_off_and_refuses_one_further_off(string device)
    {
        await using var host = VersionHost.Dlms(device, out _);
        var meter = await host.Open();
        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        // Sets the meter's clock the given number of seconds ahead of the host, then reads the
        // page and returns the offset, which is positive when the meter is ahead.
        async Task<TimeSpan> ClockOff(int seconds)
        {
            await host.Session.OpenSoft(default);
            await host.Session.Invoke("FUNC_SET_TIME", DateTime.Now.AddSeconds(seconds));
            await host.Session.CloseSoft(default);
            await meter.Exchange(information, DeviceActionType.Read);
            return Delta(meter, information);
        }
        Task<ActionResult> CorrectTime()
        {
            information.PageObj!.Commands.Single(x => x.Symbol == "CorrectTimeCommand").State = AtCommandState.SelectedExecution;
            return meter.Exchange(information, DeviceActionType.Execute);
        }

        // Beyond 900 s the driver refuses: its error is logged, the exchange fails and the clock stays.
        Assert.InRange((await ClockOff(1000)).TotalSeconds, 990, 1010);
        // The log length is noted so that only the entries made by the correction are searched.
        var logged = host.Runtime.Log.Count;
        Assert.NotEqual(ResultCode.Ok, (await CorrectTime()).ResultCode);
        Assert.Contains((CeLogLevel.Error, "Log_TimeSynchronizationMaxRealError"), host.Runtime.Log.Skip(logged));
        await meter.Exchange(information, DeviceActionType.Read);
        // The clock is still about 1000 s off, so the refused correction changed nothing.
        Assert.InRange(Delta(meter, information).TotalSeconds, 990, 1010);

        // 100 s is within the 900 s limit, so this correction must succeed.
        Assert.InRange((await ClockOff(100)).TotalSeconds, 90, 110);
        logged = host.Runtime.Log.Count;
        Assert.Equal(ResultCode.Ok, (await CorrectTime()).ResultCode);
        Assert.DoesNotContain(host.Runtime.Log.Skip(logged), x => x.Level == CeLogLevel.Error);
        await meter.Exchange(information, DeviceActionType.Read);
        // After the correction the meter is within 3 s of the host.
        Assert.InRange(Delta(meter, information).TotalSeconds, 0, 3);
    }

    /// <summary>The meter's time less the host's as instants (the page shows it with its sign); Values[1] compares wall clocks.</summary>
    private static TimeSpan Delta(UiDevice meter, TreeNode information)
        => TimeSpan.Parse(meter.Parameter(information, "AT_DATE_TIME_DELTA").Values[3].Value!.ToString()!, CultureInfo.InvariantCulture);

    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE310"), InlineData("CE401")]
    public async Task The_time_page_reads_the_time_zone_writes_another_and_reads_it_back(string device)
    {
        await using var host = VersionHost.Dlms(device, out var stand);
        var meter = await host.Open();
        var time = meter.Node("AT_LIB_NODE_TIME");
        var zone = meter.Parameter(time, "AT_TIME_TIMEZONE");

        // The stand-in's clock is in the host's zone.
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(time, DeviceActionType.Read, zone)).ResultCode);
        // The host's current offset in whole hours; the int cast drops any fraction.
        Assert.Equal((int)DateTimeOffset.Now.Offset.TotalHours, zone.Values[0].Value);

        zone.Values[0].Value = 5;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(time, DeviceActionType.Write, zone)).ResultCode);
        zone.Values[0].Value = null;
        await meter.Exchange(time, DeviceActionType.Read, zone);

        Assert.Equal(5, zone.Values[0].Value);
        Assert.Equal((short)-300, stand.Meter.Objects.Find("0.0.1.0.0.255").Get(3));
    }

    /// <summary>A SPODES v2 meter's Time page also holds the "change locale" offset (the time offset as the server's) and daylight saving.</summary>
    [Fact]
    public async Task The_time_page_of_a_SPODES_v2_meter_reads_whole_and_writes_the_change_locale_offset_and_daylight_saving()
    {
        // The third argument selects the SPODES v2 version instead of v4.
        await using var host = VersionHost.Dlms("CE208", out var stand, "v2");
        var meter = await host.Open();
        var time = meter.Node("AT_LIB_NODE_TIME");
        var locale = meter.Parameter(time, "AT_TIME_TIMEZONE_CHANGE_LOCALE");
        var summer = meter.Parameter(time, "AT_TIME_TRANSITION_SUMMER");

        await meter.Exchange(time, DeviceActionType.Read);
        Assert.Equal(3, locale.Values[0].Value);
        Assert.NotNull(meter.Parameter(time, "AT_TIME_TIMEZONE").Values[0].Value);
        // The stand-in's summer time begins on the last Sunday of March (month index 2).
        Assert.Equal(2, summer.Values[0].Value);
        Assert.Equal(true, summer.Values[2].Value);
        Assert.Equal(false, meter.Parameter(time, "AT_TIME_TRANSITION_PERMISSION").Values[0].Value);

        locale.Values[0].Value = -2;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(time, DeviceActionType.Write, locale)).ResultCode);
        // -2 hours arrive as -120 minutes with the sign kept, unlike the time zone.
        Assert.Equal((short)-120, stand.Meter.Objects.Find("0.0.15.1.0.255").Get(2));

        summer.Values[0].Value = 3;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(time, DeviceActionType.Write, summer)).ResultCode);
        summer.Values[0].Value = null;
        await meter.Exchange(time, DeviceActionType.Read, summer);
        // The summer month index written as 3 reads back as 3.
        Assert.Equal(3, summer.Values[0].Value);
    }

    [Theory, InlineData("CE208"), InlineData("CE308")]
    public async Task The_load_relay_state_shows_the_switch_position(string device)
    {
        await using var host = VersionHost.Dlms(device, out _);
        var meter = await host.Open();
        var page = meter.Node("AT_LIB_NODE_LOAD_MANAGEMENT");
        var position = meter.Parameter(page, "AT_DIO_LOADRELAY1_SWITCH_POSITION_PARAMETER");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, position)).ResultCode);

        Assert.Equal((int)SwitchPositionRelay.Unknown, position.Values[0].Value);
        // Nowhere in the log, not only after the read, may there be a warning that an object is
        // unsupported.
        Assert.DoesNotContain((CeLogLevel.Warning, "Log_UnsupportedObject"), host.Runtime.Log);
    }

    [Fact]
    public async Task The_tree_holds_the_shared_pages_of_the_devices_version()
    {
        // A plain Host is enough here because no exchange is made and only the trees of two
        // versions are built.
        await using var host = new Host("Oblatia.AdminTools.Libs.CE208", "DL_UI_CE208", "CE208");
        // Flattens every root node so that nested pages are found too.
        TreeNode[] Nodes(string version) => host.CreateDevice(version).Device.DeviceData.TreeNodes.SelectMany(x => x.Flatten).ToArray();

        var v4 = Nodes("CE208 (SPODES v4)");
        var v2 = Nodes("CE208 (SPODES v2)");

        // Shared pages without versions, shared pages naming CE208, and the library's own pages.
        Assert.All(["AT_LIB_NODE_INFORMATION", "AT_LIB_NODE_COMMANDS", "AT_LIB_NODE_TIME", "AT_LIB_NODE_DISPLAY_BY_GROUPS", "AT_LIB_JOURNALS"],
            symbol => Assert.NotNull(v4.Single(x => x.Symbol == symbol).PageObj));
        // Pages of SPODES v4 only, and of CE401 only.
        Assert.Contains(v4, x => x.Symbol == "AT_LIB_NODE_INITIATIVE_MESSAGES_1");
        // The v4-only page must be missing from the v2 tree.
        Assert.DoesNotContain(v2, x => x.Symbol == "AT_LIB_NODE_INITIATIVE_MESSAGES_1");
        Assert.DoesNotContain(v4, x => x.Symbol == "AT_LIB_NODE_TELEMETRY");
    }
}
