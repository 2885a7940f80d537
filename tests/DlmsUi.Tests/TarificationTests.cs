using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Tarification.TariffScheduler.SpecialDays;

namespace DlmsUi.Tests;

/// <summary>
/// The shared Configuration > Tarification pages (tariff scheduler active and passive, special days, tariff
/// program) of the DLMS meters as the program loads them, against the meter stand-in of the device's type.
/// </summary>
public class TarificationTests
{
    /// <summary>
    /// Only tariff scheduler nodes carry this page data. Any other node throws InvalidCastException
    /// here.
    /// </summary>
    private static TariffSchedulerStore Store(TreeNode node) => ((TariffSchedulerPageData)node.PageObj!.Data!).Store;

    /// <summary>
    /// Any log entry holding the unsupported-object key fails the test, whatever exchange produced
    /// it.
    /// </summary>
    private static void NoUnsupportedObject(VersionHost host)
        => Assert.DoesNotContain(host.Runtime.Log, x => x.Message.Contains("Log_UnsupportedObject"));

    [Theory, InlineData("CE208", "v2"), InlineData("CE308", "v4")]
    public async Task The_special_days_are_read_and_three_written_read_back(string device, string spodes)
    {
        var (host, meter, stand) = await VersionHost.OpenDlms(device, spodes);
        await using var _ = host;
        var node = meter.Node("AT_LIB_NODE_SPECIAL_DAYS");
        var group = (SpecialDaysParametersGroup)node.PageObj!.Groups.Single();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);
        // Day, month (from 0), year, every year, day profile.
        object?[] Row(Parameter p) => p.Values.Select(x => x.Value).ToArray();
        Assert.Equal([[7, 0, null, true, (byte)2], [9, 2, 2026, null, (byte)2]], group.Parameters.Select(Row));

        // Year 0001 marks a recurring date. "0001-05-01" comes back as day 1, month 4, no year,
        // every year. "2027-11-04" comes back as [4, 10, 2027, null, 3].
        group.Load("""{"SpecialDays":[{"Date":"0001-05-01","DayId":2},{"Date":"2027-05-09","DayId":2},{"Date":"2027-11-04","DayId":3}]}""");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Write)).ResultCode);
        // The group is emptied first, so the rows checked below can only come from the read.
        group.Load("""{"SpecialDays":[]}""");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(node, DeviceActionType.Read)).ResultCode);

        Assert.Equal([[1, 4, null, true, (byte)2], [9, 4, 2027, null, (byte)2], [4, 10, 2027, null, (byte)3]], group.Parameters.Select(Row));
        Assert.Equal(3, ((System.Collections.IList)stand.Meter.Objects.Find("0.0.11.0.0.255").Get(2)).Count);
        NoUnsupportedObject(host);
    }

    [Fact]
    public async Task A_tariff_schedule_change_written_on_the_passive_page_reads_back_and_the_active_page_shows_the_meters()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE308");
        // The third element is discarded with `_`, so the host variable is named `__`.
        await using var __ = host;
        var active = meter.Node("AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE");
        var passive = meter.Node("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(active, DeviceActionType.Read)).ResultCode);
        // After a good read the active page holds READING_TRUE, not the Success the passive page
        // reports.
        Assert.Equal(ParameterExecutionState.READING_TRUE, active.PageObj!.Data!.ExecState);
        Assert.Equal("S1", Store(active).SeasonProfilesData.Single().Name);
        Assert.Equal(["T1", "T2", "T1"], Store(active).DayProfilesData.Single().DayProfiles.Values);

        await meter.Exchange(passive, DeviceActionType.Read);
        var store = Store(passive);
        // This is the passive calendar's starting activation date. The write below replaces it.
        Assert.Equal(new DateOnly(2030, 1, 1), store.DataActivate);
        // In the passive week profile, Sunday uses day profile 2.
        Assert.Equal(2, store.WeekProfilesData.Single().WeekProfiles[DayOfWeek.Sunday]);
        // The second day profile becomes T3 from midnight and T4 from 20:00.
        store.DayProfilesData[1].DayProfiles = new() { [TimeSpan.Zero] = "T3", [TimeSpan.FromHours(20)] = "T4" };
        // The season start carries year 1 and is expected back unchanged after the write.
        store.SeasonProfilesData.Add(new SeasonProfilesData { Name = "S3", StartDateTime = new DateOnly(1, 6, 1), WeekName = "W2" });
        store.DataActivate = new DateOnly(2031, 2, 3);
        await meter.Exchange(passive, DeviceActionType.Write);
        Assert.Equal(ParameterExecutionState.Success, passive.PageObj!.Data!.ExecState);

        // Fresh page data drops the edited store, so the checks below see only what the read
        // brought back.
        passive.PageObj.Data = new TariffSchedulerPageData(true);
        await meter.Exchange(passive, DeviceActionType.Read);
        store = Store(passive);
        Assert.Equal(["T3", "T4"], store.DayProfilesData[1].DayProfiles.Values);
        // S2 is the season the meter already held. S3, added above, follows it.
        Assert.Equal(["S2", "S3"], store.SeasonProfilesData.Select(x => x.Name));
        Assert.Equal(new DateOnly(1, 6, 1), store.SeasonProfilesData[1].StartDateTime);
        Assert.Equal(new DateOnly(2031, 2, 3), store.DataActivate);
        NoUnsupportedObject(host);
    }

    /// <summary>An empty day profile is refused by the driver's calendar writer before the first table is sent.</summary>
    [Fact]
    public async Task A_day_profile_without_tariff_switches_is_refused_before_anything_is_sent()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _ = host;
        var passive = meter.Node("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE");
        var calendar = stand.Meter.Objects.Find("0.0.13.0.0.255");
        // Attribute 9 is taken before any exchange, to compare against after the refused write.
        var before = calendar.Get(9);

        await meter.Exchange(passive, DeviceActionType.Read);
        // The read has to succeed, so the failure below can only come from the emptied profile.
        Assert.Equal(ParameterExecutionState.Success, passive.PageObj!.Data!.ExecState);
        Store(passive).DayProfilesData[0].DayProfiles.Clear();
        await meter.Exchange(passive, DeviceActionType.Write);

        Assert.Equal(ParameterExecutionState.Failure, passive.PageObj.Data.ExecState);
        Assert.Equivalent(before, calendar.Get(9), strict: true);
    }

    /// <summary>The activation command is the device driver's own (CE307's driver serves CE207/208/210/307; CE308's and CE401's have theirs).</summary>
    [Theory, InlineData("CE208"), InlineData("CE308"), InlineData("CE401")]
    public async Task Activating_the_passive_schedule_makes_it_the_active_one(string device)
    {
        var (host, meter, _) = await VersionHost.OpenDlms(device);
        await using var __ = host;
        var active = meter.Node("AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE");
        var passive = meter.Node("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE");

        passive.PageObj!.Commands.Single(x => x.Symbol == "TariffCommandActivate").State = AtCommandState.Enabled;
        await meter.Exchange(passive, DeviceActionType.Execute);
        Assert.Equal(ParameterExecutionState.Success, passive.PageObj.Data!.ExecState);

        await meter.Exchange(active, DeviceActionType.Read);
        // After activation the active page shows the passive calendar's single season S2 with day
        // profiles 1 and 2.
        Assert.Equal(["S2"], Store(active).SeasonProfilesData.Select(x => x.Name));
        Assert.Equal([1, 2], Store(active).DayProfilesData.Select(x => (int)x.DayId));
    }

    [Fact]
    public async Task The_tariff_program_page_reads_the_meters_values_and_written_ones_read_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_TARIFF_PROGRAMM");
        var billing = meter.Parameter(page, "AT_BILLING_PERIOD_DAY");
        var bySchedule = meter.Parameter(page, "AT_TARIFFING_ACCORDING_SCHEDULE");
        var emergency = meter.Parameter(page, "AT_EMERGENCY_TARIFF_NUMBER");
        var bigLoads = meter.Parameter(page, "AT_BIG_LOADS_HOURS");
        var morning = meter.Parameter(page, "AT_MORNING_MAX_HOURS");
        var evening = meter.Parameter(page, "AT_EVENING_MAX_HOURS");
        // Each hour parameter holds three values, listed in order.
        object?[] Hours(Parameter p) => p.Values.Select(x => x.Value).ToArray();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);
        Assert.Equal(1, billing.Values[0].Value);
        Assert.Equal(1, bySchedule.Values[0].Value);
        Assert.Equal(1, emergency.Values[0].Value);
        Assert.Equal([2, 8, 20], Hours(bigLoads));
        Assert.Equal([2, 7, 10], Hours(morning));
        Assert.Equal([2, 18, 21], Hours(evening));

        billing.Values[0].Value = 15;
        bySchedule.Values[0].Value = 0;
        emergency.Values[0].Value = 3;
        // Only the first value is set. After write and read it comes back as [1, 0, 0], so the
        // other two values are not kept.
        bigLoads.Values[0].Value = 1;
        evening.Values[1].Value = 17;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write)).ResultCode);
        // Nulling every value keeps the edited values from passing the checks after the read.
        foreach (var p in page.AllParameters)
            foreach (var v in p.Values) v.Value = null;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);

        Assert.Equal(15, billing.Values[0].Value);
        Assert.Equal(0, bySchedule.Values[0].Value);
        Assert.Equal(3, emergency.Values[0].Value);
        Assert.Equal([1, 0, 0], Hours(bigLoads));
        Assert.Equal([2, 17, 21], Hours(evening));
        Assert.Equal((byte)3, stand.Meter.Objects.Find("0.0.96.5.131.255").Get(2));
        NoUnsupportedObject(host);
    }
}
