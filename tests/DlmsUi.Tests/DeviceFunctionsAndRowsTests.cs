using Gurux.DLMS;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange.DioControl;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The relay pages and service commands each DLMS driver forwards to the device core, CE401's telemetry output, and the
/// Information and Time rows that read the state their drivers know, against the meter stand-in of each type.
/// </summary>
public class DeviceFunctionsAndRowsTests
{
    private static string Shown(Parameter p) => p.Values[0].Value is ParameterItem item ? item.Value : p.Values[0].Value?.ToString() ?? "";

    /// <summary>A row's text; the drivers hand the text states of their JSON tables (checksum, SMP-M version and point) in quotes.</summary>
    private static string Text(Parameter p) => Shown(p).Trim('"');

    /// <summary>
    /// The load relay's and signal relay 1's manual permissions read, a change written reads back; the delayed seals
    /// crimping, the savings block reset, the register monitor's reset, signal relay 1's arbiter clearing and, on the
    /// types with a tilt sensor, its limit indication reset run and change the stand-in.
    /// </summary>
    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE310")]
    public async Task The_relay_pages_read_and_write_back_and_the_service_commands_run(string device)
    {
        var (host, meter, stand) = await VersionHost.OpenDlms(device);
        await using var _h = host;
        var objects = stand.Meter.Objects;
        foreach (var (node, key) in new[] { ("AT_LIB_NODE_RELAY_LOAD", "AT_RELAY_LOAD_ARBITR_MANUAL"), ("AT_LIB_NODE_RELAY_SIGNAL_1", "AT_RELAY_SIGNAL_1_ARBITR_MANUAL") })
        {
            var page = meter.Node(node);
            var manual = meter.Parameter(page, key);
            Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, manual)).ResultCode);
            Assert.Equal([true, true, 1, 1, 0], manual.Values.Select(x => x.Value));
            manual.Values[1].Value = false;
            Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, manual)).ResultCode);
            manual.Values[1].Value = null;
            await meter.Exchange(page, DeviceActionType.Read, manual);
            Assert.Equal(false, manual.Values[1].Value);
        }

        var arbitrator = objects.Find("0.0.96.3.20.255");
        var requests = (GXArray)arbitrator.Get(5);
        requests[7] = new GXBitString("10");
        arbitrator.Set(5, requests);
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var clear = commands.AllParameters.Single(x => x.Symbol.StartsWith("COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_")
            && Enum.Parse<RelayType>(x.Symbol["COMMAND_CLEAR_RECENT_ARBITER_REQUESTS_".Length..]) == RelayType.SIGNALRELAY1);
        var run = commands.AllParameters.Where(x => x.Symbol is "AT_COMMAND_DELAYED_CRIMP_ELECTRONIC_SEALS" or "AT_COMMAND_RESET_SAVINGS_BLOCK"
            or "AT_COMMAND_REGISTER_MONITOR_EVENTS_RESET" or "AT_COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET").Append(clear).ToArray();
        Assert.Equal(device is "CE210" or "CE310" ? 5 : 4, run.Length);

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, run)).ResultCode);

        Assert.All(run, x => Assert.Equal(ParameterExecutionState.Success, x.ExecState));
        Assert.Equal((byte)2, objects.Find("0.0.96.51.6.255").Get(2));
        Assert.Equal((byte)1, objects.Find("0.0.164.10.7.255").Get(2));
        Assert.Equal("00", ((GXArray)arbitrator.Get(5))[7]!.ToString());
        Assert.Equal((byte)0, objects.Find("0.1.96.3.20.255").Get(6));
        Assert.Equal((byte)(device is "CE210" or "CE310" ? 0 : 1), objects.Find("0.0.164.10.12.255").Get(2));
    }

    /// <summary>CE401's telemetry output reads its type (active consumption), and the main quartz frequency written reads back.</summary>
    [Fact]
    public async Task The_CE401_telemetry_type_chosen_is_written_and_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE401");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_TELEMETRY");
        var mode = meter.Parameter(page, "AT_SIGNALRELAY_OPERATION_MODE");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, mode)).ResultCode);
        Assert.Equal(1, mode.Values[0].Value);
        Assert.Equal(8, mode.Values[0].Editor!.ValidValues!.Count);

        mode.Values[0].Value = 7;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, mode)).ResultCode);
        Assert.Equal((byte)8, stand.Meter.Objects.Find("0.0.96.4.2.255").Get(2));
        mode.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, mode);

        Assert.Equal(7, mode.Values[0].Value);
    }

    /// <summary>Every DLMS type's Information rows show the stand-in's ratios, agreed voltage, constants, point, checksum and date.</summary>
    [Theory, InlineData("CE207"), InlineData("CE208"), InlineData("CE210"), InlineData("CE307"), InlineData("CE308"), InlineData("CE401")]
    public async Task The_information_rows_show_the_meters_values(string device)
    {
        var (host, meter, _) = await VersionHost.OpenDlms(device);
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_INFORMATION");
        var keys = new[] { "AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER", "AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER", "AT_AGREED_VOLTAGE_POWER_SUPPLY",
            "AT_METER_CONSTANT_FOR_ACTIVE_ENERGY_PARAMETER", "AT_METER_CONSTANT_FOR_REACTIVE_ENERGY_PARAMETER", "AT_DEVICE_POINT_READONLY",
            "AT_NON_METROLOGICALLY_SIGNIFICANT_PART_CHECKSUM_PARAMETER", "AT_DEVICE_MANUFACTURE_DATE_PARAMETER" };
        string[] expected = ["100", "100", "230", "10000", "20000", "Point 1", "5A3C17E2", new DateTime(2025, 3, 14).ToString()];
        if (device == "CE401")
            (keys, expected) = ([.. keys, "AT_HIGH_VOLTAGE_IM1_SERIAL_NUMBER", "AT_HIGH_VOLTAGE_IM2_SERIAL_NUMBER"], [.. expected, "IM1-0401001", "IM2-0401002"]);
        var rows = keys.Select(x => meter.Parameter(page, x)).ToArray();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, rows)).ResultCode);

        Assert.Equal(expected, rows.Select(Text));
    }

    /// <summary>A CE307 set to SMP-M shows its ratios, agreed voltage, SMP-M version and metering point on the Information page.</summary>
    [Fact]
    public async Task The_information_rows_of_a_CE307_on_SMP_M_show_the_meters_values()
    {
        await using var host = new VersionHost("Oblatia.AdminTools.Libs.CE307", "DL_UI_CE307", "CE307 (SMPM v1)", new SmpmResponder(),
            "Oblatia.Hes.Exchanger.Drivers.CE307", "Oblatia.Hes.Exchanger.Drivers.Smpm");
        var meter = await host.Open();
        var page = meter.Node("AT_LIB_NODE_INFORMATION");
        var rows = new[] { "AT_CURRENT_TRANSFORMATION_RATIO_PARAMETER", "AT_VOLTAGE_TRANSFORMATION_RATIO_PARAMETER", "AT_AGREED_VOLTAGE_POWER_SUPPLY",
            "AT_SMPM_SPECIFICATION_VERSION_PARAMETER", "AT_DEVICE_POINT_READONLY" }.Select(x => meter.Parameter(page, x)).ToArray();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, rows)).ResultCode);

        Assert.Equal(["1", "1", "230", "1", "Point 1"], rows.Select(Text));
    }

    /// <summary>The Time page's synchronization mode reads the stand-in's (tariff freeze); a time stamp freeze written reads back.</summary>
    [Fact]
    public async Task The_time_synchronization_mode_reads_and_a_mode_written_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE208");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_TIME");
        var mode = meter.Parameter(page, "AT_SETTING_UP_TIME_SYNCHRONIZATION_MODE");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, mode)).ResultCode);
        Assert.Equal("TariffFreeze", (mode.Values[0].Value as ParameterItem)?.Value);

        mode.Values[0].Value = mode.Values[0].Editor!.GetComboBoxParameterItemByValue("TimeStampFreeze");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, mode)).ResultCode);
        Assert.Equal("2", stand.Meter.Objects.Find("0.0.164.10.11.255").Get(2).ToString());
        mode.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, mode);

        Assert.Equal("TimeStampFreeze", (mode.Values[0].Value as ParameterItem)?.Value);
    }
}
