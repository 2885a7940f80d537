using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The State pages (current state, voltage deviations, general) and the violation counters' reset of
/// Commands > other, read and run through the device UI libraries against the DLMS stand-in.
/// </summary>
public class StateTests
{
    [Fact]
    public async Task The_current_state_page_shows_the_tariff_energies()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE308");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_STATE_CURRENT");
        // The rows AT_STATE_PHT_WAI_T1 to AT_STATE_PHT_WAI_T4, one per tariff.
        var rows = Enumerable.Range(1, 4).Select(t => meter.Parameter(page, $"AT_STATE_PHT_WAI_T{t}")).ToArray();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, rows)).ResultCode);

        Assert.Equal([101000d, 102000d, 103000d, 104000d], rows.Select(x => Convert.ToDouble(x.Values[0].Value)));
        Assert.DoesNotContain(host.Runtime.Log, x => x.Message.Contains("Log_UnsupportedObject"));
    }

    /// <summary>SPODES v2 and v4 keep the deviations in objects of their own.</summary>
    [Theory]
    [InlineData("Oblatia.AdminTools.Libs.CE208", "CE208", "CE208 (SPODES v2)", "0.0.135.21.1.255", "0.0.135.21.2.255", "00 01:02:03", "5")]
    [InlineData("Oblatia.AdminTools.Libs.CE308", "CE308", "CE308 (SPODES v4)", "1.0.147.133.0.255", "1.0.148.36.0.255", "01 01:01:01", "7")]
    public async Task The_voltage_deviations_read_and_the_reset_command_clears_them(string folder, string device, string version,
        string durationLn, string countLn, string duration, string count)
    {
        // The device name also serves as the device type.
        var (host, meter, stand) = await VersionHost.OpenDlms(folder, device, version, device);
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_STATE_NETWORK_QUALITY_PARAMETERS");
        var rows = new[] { meter.Parameter(page, "AT_BREACH_DURATION_DURING_MONTH_PARAMETER"), meter.Parameter(page, "AT_BREACH_COUNT_DURING_MONTH_PARAMETER") };

        await meter.Exchange(page, DeviceActionType.Read, rows);
        // The duration is shown as days then hh:mm:ss.
        Assert.Equal([duration, count], rows.Select(x => x.Values[0].Value));

        // The window's list box gives the indexes chosen: duration (0) and count (1).
        var commands = meter.Node("AT_LIB_NODE_COMMANDS");
        var reset = meter.Parameter(commands, "AT_COMMAND_VIOLATION_COUNER_RESET");
        reset.Values[0].Value = new object[] { 0, 1 };
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(commands, DeviceActionType.Execute, reset)).ResultCode);
        Assert.Equal(ParameterExecutionState.Success, reset.ExecState);
        Assert.Equal(0u, stand.Meter.Objects.Find(durationLn).Get(2));
        Assert.Equal(0u, stand.Meter.Objects.Find(countLn).Get(2));

        await meter.Exchange(page, DeviceActionType.Read, rows);
        // After the reset, the page reads the cleared values.
        Assert.Equal(["00 00:00:00", "0"], rows.Select(x => x.Values[0].Value));
    }

    [Fact]
    public async Task The_general_state_page_of_a_CE401_shows_the_synchronisation_block_and_the_location()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE401");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_STATE_GENERAL");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);

        // Capacitor charging (bit 8): synchronisation from phase A; modules 1 and 2 on (bits 0 and 4).
        Assert.Equal("1", ((ParameterItem)meter.Parameter(page, "AT_HIGH_VOLTAGE_DEVICE_SINCHRONIZATION_STATE").Values[0].Value!).Value);
        // The module 1 row is only checked to be read.
        Assert.Equal(ParameterExecutionState.Success, meter.Parameter(page, "AT_HIGH_VOLTAGE_DEVICE_MM1_STATE").ExecState);
        // The GGA sentence: GNSS source, valid data, 55°45.1234' N, 37°36.5678' E, 150 m.
        Assert.Equal("GN", ((ParameterItem)meter.Parameter(page, "AT_STATE_LOCATION_CONTROL_SOURCE").Values[0].Value!).Value);
        Assert.StartsWith("55°45.1234'", meter.Parameter(page, "AT_STATE_LOCATION_LATITUDE_LONGITUDE_CONTROL").Values[0].Value!.ToString());
        Assert.Contains("37°36.5678'", meter.Parameter(page, "AT_STATE_LOCATION_LATITUDE_LONGITUDE_CONTROL").Values[0].Value!.ToString());
        Assert.StartsWith("150 ", meter.Parameter(page, "AT_STATE_LOCATION_ALTIDUTE_CONTROL").Values[0].Value!.ToString());
    }

    /// <summary>South and west: the degrees and minutes are shown unsigned, the hemisphere word gives the side.</summary>
    [Fact]
    public async Task A_southern_western_location_shows_its_degrees_and_minutes_unsigned()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE401");
        await using var _h = host;
        // The location object's sentence is replaced before the read. As ddmm.mmmm, 2730.0000 is
        // 27°30' and 04815.0000 is 48°15'.
        stand.Meter.Objects.Find("0.0.140.0.0.255").Set(2, "$GNGGA,123519.00,2730.0000,S,04815.0000,W,1,08,0.9,150.0,M,14.0,M,,*7E", Gurux.DLMS.Enums.DataType.String);
        var page = meter.Node("AT_LIB_NODE_STATE_GENERAL");
        var location = meter.Parameter(page, "AT_STATE_LOCATION_LATITUDE_LONGITUDE_CONTROL");

        await meter.Exchange(page, DeviceActionType.Read, location);

        Assert.StartsWith("27°30'", location.Values[0].Value!.ToString());
        // S and W give no minus sign to the degrees.
        Assert.Contains("48°15'", location.Values[0].Value!.ToString());
    }

    [Fact]
    public async Task The_tilt_sensor_shows_its_blocking_events_state()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE210");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_OTHER");
        var state = meter.Parameter(page, "AT_TILT_SENSOR_BLOCKING_EVENTS_CURRENT_STATE_PARAMETER");

        await meter.Exchange(page, DeviceActionType.Read, state);

        // Converted, since the read value's numeric type is not fixed.
        Assert.Equal((byte)1, Convert.ToByte(state.Values[0].Value));
    }
}
