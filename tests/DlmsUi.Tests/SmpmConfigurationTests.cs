using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace DlmsUi.Tests;

/// <summary>
/// The configuration pages of a CE307 set to SMP-M (Oblatia.AdminTools.Libs.CE307's library, Oblatia.Hes.Exchanger.Drivers.CE307's driver over the SMP-M device core)
/// on a TCP channel to the meter stand-in in mode smpm: tariff program, tariff schedulers, special days and
/// the Other page; the device point also on a DLMS meter.
/// </summary>
public class SmpmConfigurationTests
{
    private static async Task<(VersionHost Host, UiDevice Meter)> OpenCe307()
    {
        // The CE307 driver assembly is loaded together with the SMP-M core driver it sits on.
        var host = new VersionHost("Oblatia.AdminTools.Libs.CE307", "DL_UI_CE307", "CE307 (SMPM v1)", new SmpmResponder(),
            "Oblatia.Hes.Exchanger.Drivers.CE307", "Oblatia.Hes.Exchanger.Drivers.Smpm");
        // The caller owns the host and must dispose it after the test.
        return (host, await host.Open());
    }

    /// <summary>
    /// Only for tariff scheduler nodes: any other page data fails the cast.
    /// </summary>
    private static TariffSchedulerStore Store(TreeNode node) => ((TariffSchedulerPageData)node.PageObj!.Data!).Store;

    private static Dictionary<TimeSpan, string>[] Days(TreeNode node)
        => [.. Store(node).DayProfilesData.OrderBy(x => x.DayId).Select(x => x.DayProfiles)];

    [Fact]
    public async Task The_billing_day_written_reads_back()
    {
        var (host, meter) = await OpenCe307();
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_TARIFF_PROGRAMM");
        var billing = meter.Parameter(page, "AT_BILLING_PERIOD_DAY");

        billing.Values[0].Value = 15;
        // The second value must be set as well for the write to go through with the day.
        billing.Values[1].Value = false;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, billing)).ResultCode);
        // Cleared before the read, so the final assertion can only pass on the value read from the
        // meter.
        billing.Values[0].Value = null;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, billing)).ResultCode);

        Assert.Equal(15, billing.Values[0].Value);
    }

    [Fact]
    public async Task The_active_and_the_passive_calendar_are_read()
    {
        var (host, meter) = await OpenCe307();
        await using var _ = host;
        var active = meter.Node("AT_LIB_NODE_TARIFF_SCHEDULER_ACTIVE");
        var passive = meter.Node("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE");

        await meter.Exchange(active, DeviceActionType.Read);
        await meter.Exchange(passive, DeviceActionType.Read);

        // The active calendar ends in READING_TRUE, while the passive one ends in Success.
        Assert.Equal(ParameterExecutionState.READING_TRUE, active.PageObj!.Data!.ExecState);
        Assert.Equal(["T2", "T1", "T2"], Days(active)[0].Values);
        Assert.Equal([("MAIN", new DateOnly(2024, 1, 1))], Store(active).SeasonProfilesData.Select(x => (x.Name, x.StartDateTime)));
        Assert.Equal(ParameterExecutionState.Success, passive.PageObj!.Data!.ExecState);
        // Index 1 is the day profile edited below as DayId 2.
        Assert.Equal(["T3"], Days(passive)[1].Values);
        Assert.Equal(2, Store(passive).WeekProfilesData.Single().WeekProfiles[DayOfWeek.Sunday]);
        Assert.Equal(new DateOnly(2027, 1, 1), Store(passive).DataActivate);
    }

    [Fact]
    public async Task A_passive_calendar_edited_is_written_and_reads_back()
    {
        var (host, meter) = await OpenCe307();
        await using var _ = host;
        var passive = meter.Node("AT_LIB_NODE_TARIFF_SCHEDULER_PASSIVE");
        await meter.Exchange(passive, DeviceActionType.Read);
        var store = Store(passive);
        store.DayProfilesData.Single(x => x.DayId == 2).DayProfiles = new() { [TimeSpan.Zero] = "T4", [TimeSpan.FromHours(12)] = "T3" };
        store.WeekProfilesData.Single().WeekProfiles[DayOfWeek.Saturday] = 1;
        store.SeasonProfilesData.Single().StartDateTime = new DateOnly(2028, 3, 1);
        store.DataActivate = new DateOnly(2028, 3, 1);

        await meter.Exchange(passive, DeviceActionType.Write);
        Assert.Equal(ParameterExecutionState.Success, passive.PageObj!.Data!.ExecState);
        // Fresh page data drops the edited store, so the read-back cannot pass on the edits left
        // in memory.
        passive.PageObj.Data = new TariffSchedulerPageData(true);
        await meter.Exchange(passive, DeviceActionType.Read);

        store = Store(passive);
        // Day 1 was not edited and must come back as it was first read.
        Assert.Equal(["T2", "T1", "T2"], Days(passive)[0].Values);
        Assert.Equal([TimeSpan.Zero, TimeSpan.FromHours(12)], Days(passive)[1].Keys);
        Assert.Equal(["T4", "T3"], Days(passive)[1].Values);
        Assert.Equal(1, store.WeekProfilesData.Single().WeekProfiles[DayOfWeek.Saturday]);
        Assert.Equal(new DateOnly(2028, 3, 1), store.SeasonProfilesData.Single().StartDateTime);
        Assert.Equal(new DateOnly(2028, 3, 1), store.DataActivate);
    }

    [Fact]
    public async Task A_yearly_special_day_reads_back_yearly()
    {
        var (host, meter) = await OpenCe307();
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_SPECIAL_DAYS");
        var row = page.PageObj!.Groups.Single().Parameters.Single();
        row.Values[0].Value = 1;
        row.Values[1].Value = 4; // May
        // The year (Values[2]) is left null and the yearly flag is set.
        row.Values[3].Value = true;
        row.Values[4].Value = 2;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, row)).ResultCode);
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, row)).ResultCode);

        var read = page.PageObj!.Groups.Single().Parameters.Single();
        // A null year must come back for a yearly day. Numbers are compared as int, since the read
        // may give other numeric types.
        Assert.Equal(new object?[] { 1, 4, null, true, 2 }, read.Values.Select(x => x.Value is null or bool ? x.Value : Convert.ToInt32(x.Value)));
    }

    [Fact]
    public async Task The_use_of_transformation_ratios_is_read()
    {
        var (host, meter) = await OpenCe307();
        await using var _ = host;
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var used = meter.Parameter(other, "AT_DEVICE_USING_KTR");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Read, used)).ResultCode);

        Assert.Equal(false, used.Values[0].Value);
    }

    /// <summary>On SMP-M the point is written in parts of 13 bytes; on DLMS as 64 bytes of text.</summary>
    [Fact]
    public async Task The_device_point_is_read_and_a_written_one_reads_back_on_SMP_M_and_on_DLMS()
    {
        var (host, meter) = await OpenCe307();
        // A DLMS CE308 is opened alongside, so the same page key and parameter are checked on both
        // protocols.
        var (dlmsHost, dlms, _) = await VersionHost.OpenDlms("CE308");
        await using var _ = host;
        await using var __ = dlmsHost;
        foreach (var device in new[] { meter, dlms })
        {
            var other = device.Node("AT_LIB_NODE_OTHER");
            var point = device.Parameter(other, "AT_DEVICE_POINT");
            Assert.Equal(ResultCode.Ok, (await device.Exchange(other, DeviceActionType.Read, point)).ResultCode);
            Assert.Equal("Point 1", point.Values[0].Value);

            // 23 characters. On SMP-M this needs two 13-byte parts (13 + 10), so more than one
            // part is written. On DLMS it fits the 64 bytes.
            point.Values[0].Value = "Substation 12, feeder-2";
            Assert.Equal(ResultCode.Ok, (await device.Exchange(other, DeviceActionType.Write, point)).ResultCode);
            // Cleared so the read-back shows what the meter holds.
            point.Values[0].Value = null;
            Assert.Equal(ResultCode.Ok, (await device.Exchange(other, DeviceActionType.Read, point)).ResultCode);

            Assert.Equal("Substation 12, feeder-2", point.Values[0].Value);
        }
    }
}
