using MeterStandIn;
using Oblatia.AdminTools.DataModel;

namespace DlmsUi.Tests;

/// <summary>
/// A CE307 (Oblatia.AdminTools.Libs.CE307) set to SMP-M, as a user picks that protocol from the library's list, through its
/// device UI library and driver (Oblatia.Hes.Exchanger.Drivers.CE307) on a TCP channel to the meter stand-in in mode smpm (a CE307,
/// serial 123456789).
/// </summary>
public class SmpmTests
{
    /// <summary>
    /// The SMP-M core driver, loaded beside the CE307 driver.
    /// </summary>
    private const string Smpm = "Oblatia.Hes.Exchanger.Drivers.Smpm";

    private static double Value(TreeNode node, string physType, int index = 0)
        => ((MeasurementPageData)node.PageObj!.Data!).Store.Where(x => x.PhysType!.Symbol == physType).ElementAt(index).Value;

    [Fact]
    public async Task A_CE307_set_to_SMP_M_reads_its_pages_and_switches_the_relay_read_back_after()
    {
        await using var host = new VersionHost("Oblatia.AdminTools.Libs.CE307", "DL_UI_CE307", "CE307 (SMPM v1)", new SmpmResponder(),
            "Oblatia.Hes.Exchanger.Drivers.CE307", Smpm);
        // The stored session must already name SMP-M before any device is created on it.
        Assert.Equal("PROTO_SMP_M", host.Session.Stored.ProtocolSymbol);
        var meter = host.CreateDevice();
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);

        var information = meter.Node("AT_LIB_NODE_INFORMATION");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(information, DeviceActionType.Read)).ResultCode);
        Assert.Equal("123456789", meter.Parameter(information, "AT_SERIAL_NUMBER_PARAMETER").Values[0].Value);
        Assert.Equal("13070", meter.Parameter(information, "AT_DEVICE_TYPE_PARAMETER").Values[0].Value);

        var parameters = meter.Node("AT_LIB_NODE_PARAMETERS");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(parameters, DeviceActionType.Read)).ResultCode);
        // Index 1 is the second PHT_U entry of the page.
        Assert.Equal(229, Value(parameters, "PHT_U", 1));
        Assert.Equal(50, Value(parameters, "PHT_f"));

        var current = meter.Node("AT_LIB_NODE_CURRENT");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(current, DeviceActionType.Read)).ResultCode);
        Assert.Equal(12345670, Value(current, "PHT_WAI"));
        Assert.Equal(12340, Value(current, "PHT_WAE"));

        // The daily energies: today's total, and yesterday's less one day's growth (10.5 kWh).
        var endOfDay = meter.Node("AT_LIB_NODE_END_OF_DAY");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(endOfDay, DeviceActionType.Read)).ResultCode);
        var daily = ((MeasurementPageData)endOfDay.PageObj!.Data!).Store.Where(x => x.PhysType!.Symbol == "PHT_WAI").Select(x => x.Value).ToList();
        Assert.Contains(12345670, daily);
        Assert.Contains(12335170, daily);

        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var load = meter.Parameter(commands, "AT_COMMAND_DIRECT_LOAD_RELAY");
        load.Values[0].Value = 1; // turn off
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, load)).ResultCode);
        Assert.Equal(ParameterExecutionState.Success, load.ExecState);

        // The relay state is read through the exchanger session itself, not through the page, so
        // the check does not rest on the page's own read.
        await host.Session.OpenSoft(default);
        Assert.Equal("False", await host.Session.ReadState("ST_DIO_LOADRELAY1"));
        await host.Session.CloseSoft(default);
    }

    [Fact]
    public async Task A_CE307_set_to_SMP_M_writes_a_special_day_from_its_page_and_reads_it_back()
    {
        await using var host = new VersionHost("Oblatia.AdminTools.Libs.CE307", "DL_UI_CE307", "CE307 (SMPM v1)", new SmpmResponder(),
            "Oblatia.Hes.Exchanger.Drivers.CE307", Smpm);
        var meter = host.CreateDevice();
        Assert.Equal(ResultCode.Ok, (await meter.OpenSession()).ResultCode);
        var page = meter.Node("AT_LIB_NODE_SPECIAL_DAYS");
        var row = page.PageObj!.Groups.Single().Parameters.Single();
        row.Values[0].Value = 8;
        row.Values[1].Value = 2; // March
        // With a year given, the special day is a dated one, not a yearly one.
        row.Values[2].Value = 2027;
        row.Values[4].Value = 2;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, row)).ResultCode);

        // Changed before the read, so the 8 checked below must come from the meter.
        row.Values[0].Value = 9;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, row)).ResultCode);

        var read = page.PageObj!.Groups.Single().Parameters.Single();
        // Index 3, the yearly flag, is left out.
        Assert.Equal([8, 2, 2027, 2], new[] { 0, 1, 2, 4 }.Select(i => Convert.ToInt32(read.Values[i].Value)));
    }
}
