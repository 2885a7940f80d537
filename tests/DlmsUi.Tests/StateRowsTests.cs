using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The current state page's date-time, turn-on and turn-off rows and the external influences page's case, terminal
/// cover, magnetic field and communication module rows, read through the device UI libraries against the DLMS stand-in.
/// </summary>
public class StateRowsTests
{
    /// <summary>
    /// Chosen items show their Value, other values show by ToString, and null shows as empty.
    /// </summary>
    private static string Shown(Parameter p) => p.Values[0].Value is ParameterItem item ? item.Value : p.Values[0].Value?.ToString() ?? "";

    [Theory]
    [InlineData("Oblatia.AdminTools.Libs.CE208", "CE208", "CE208 (SPODES v2)", "CE208")]
    [InlineData("Oblatia.AdminTools.Libs.CE401", "CE401", "CE401 (SPODES v4)", "CE401")]
    public async Task The_current_state_page_shows_the_clock_and_the_turn_on_and_off_times(string folder, string device, string version, string type)
    {
        var (host, meter, _) = await VersionHost.OpenDlms(folder, device, version, type);
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_STATE_CURRENT");
        var rows = new[] { "AT_STATE_DATE_TIME", "AT_STATE_DEVICE_TURN_ON_DATE_TIME", "AT_STATE_DEVICE_TURN_OFF_DATE_TIME" }.Select(x => meter.Parameter(page, x)).ToArray();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, rows)).ResultCode);

        // The clock is only checked to lie within a day either side of now, which leaves room for
        // time zone offsets.
        Assert.InRange(DateTime.Parse(Shown(rows[0])), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
        // Compared through DateTime.ToString, so the page's format and the expectation follow the
        // same culture.
        Assert.Equal(new DateTime(2026, 1, 10, 8, 0, 0).ToString(), Shown(rows[1]));
        Assert.Equal(new DateTime(2026, 1, 9, 20, 0, 0).ToString(), Shown(rows[2]));
    }

    /// <summary>SPODES v2 meters show the openings only; v4 adds the sensors and seals; CEx10 the communication module.</summary>
    [Theory]
    [InlineData("Oblatia.AdminTools.Libs.CE208", "CE208", "CE208 (SPODES v2)", "CE208", false, false)]
    [InlineData("Oblatia.AdminTools.Libs.CE308", "CE308", "CE308 (SPODES v4)", "CE308", true, false)]
    [InlineData("Oblatia.AdminTools.Libs.CE210", "CE210", "CE210 (SPODES v4)", "CE210", true, true)]
    public async Task The_external_influences_page_shows_the_openings_sensors_and_seals(string folder, string device, string version, string type, bool v4, bool module)
    {
        var (host, meter, _) = await VersionHost.OpenDlms(folder, device, version, type);
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_STATE_EXTERNAL_INFLUENCES");
        string Row(string key) => Shown(meter.Parameter(page, key));

        // The whole page is read, so every row of the version is requested.
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);

        Assert.Equal("3", Row("AT_CASE_OPENING_COUNTER"));
        Assert.Equal(new DateTime(2026, 1, 5, 10, 15, 0).ToString(), Row("AT_CASE_OPENING_LAST_DATE"));
        Assert.Equal("01 01:01:01", Row("AT_CASE_OPENING_LAST_DURATION"));
        Assert.Equal("03 03:03:03", Row("AT_CASE_OPEN_TOTAL_TIME"));
        Assert.Equal("1", Row("AT_TERMINAL_COVER_OPENING_COUNTER"));
        Assert.Equal("00 00:02:00", Row("AT_TERMINAL_COVER_OPENING_LAST_DURATION"));
        Assert.Equal("2", Row("AT_MAGNETIC_FIELD_OPENING_COUNTER"));
        Assert.Equal("00 00:02:00", Row("AT_MAGNETIC_FIELD_OPEN_TOTAL_TIME"));
        if (v4)
        {
            Assert.Equal("1", Row("AT_CASE_OPEN_SENSOR_CURRENT_STATE"));
            Assert.Equal("0", Row("AT_TERMINAL_COVER_OPEN_SENSOR_CURRENT_STATE"));
            Assert.Equal("1", Row("AT_MAGNETIC_FIELD_OPEN_SENSOR_CURRENT_STATE"));
            Assert.Equal("2", Row("AT_CASE_OPEN_SEAL_CURRENT_STATE"));
            Assert.Equal("1", Row("AT_TERMINL_COVER_OPEN_SEAL_CURRENT_STATE"));
            Assert.Equal(new DateTime(2026, 1, 6, 11, 30, 0).ToString(), Row("AT_TERMINAL_COVER_SEAL_OPENING_DATE"));
            Assert.Equal(new DateTime(2025, 12, 1, 9, 0, 0).ToString(), Row("AT_CASE_SEAL_LAST_CRIMPING_DATE"));
        }
        if (module)
        {
            Assert.Equal("4", Row("AT_COMMUNICATION_MODULE_OPENING_COUNTER"));
            Assert.Equal(new DateTime(2026, 1, 8, 14, 0, 0).ToString(), Row("AT_COMMUNICATION_MODULE_OPENING_LAST_DATE"));
        }
        Assert.DoesNotContain(host.Runtime.Log, x => x.Message.Contains("Log_UnsupportedObject"));
    }

    /// <summary>The consumption fixed while the voltage is absent: the thresholds shown are the percent of the nominal current and voltage.</summary>
    [Fact]
    public async Task The_absence_voltage_threshold_is_read_as_a_percent_of_the_nominals_and_written_reads_back()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE308");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NOTE_NETWORK_AND_CONSUMPTION_MODE_CONTROL_PAGE");
        var rows = new[] { "AT_CURRENT_THRESHOLD_PERSENT_OF_NOMINAL_PARAMETER", "AT_NOMINAL_CURRENT_CALCULATED_PARAMETER", "AT_NOMINAL_VOLTAGE_CALCULATED_PARAMETER" }.Select(x => meter.Parameter(page, x)).ToArray();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, rows)).ResultCode);
        // 10 % gives 0.5 and 23, so the nominals are 5 and 230. At 20 % both double, to 1 and 46.
        Assert.Equal([10d, 0.5, 23d], rows.Select(x => Convert.ToDouble(x.Values[0].Value)));

        rows[0].Values[0].Value = 20;
        // Only the percent is written. The two calculated rows follow from it on the next read.
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, rows[0])).ResultCode);
        await meter.Exchange(page, DeviceActionType.Read, rows);

        Assert.Equal([20d, 1d, 46d], rows.Select(x => Convert.ToDouble(x.Values[0].Value)));
    }

    /// <summary>CE401's instantaneous power limit: the source (the power the limiter monitors), the limit (kW) and the filtering time.</summary>
    [Fact]
    public async Task The_instantaneous_power_limit_is_read_and_written_reads_back()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE401");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NOTE_NETWORK_AND_CONSUMPTION_MODE_CONTROL_PAGE");
        var rows = new[] { "AT_ACTIVE_POWER_LIMIT_SOURCE", "AT_ACTIVE_POWER_LIMIT_VALUE_PARAMETER", "AT_INSTANTANEOUS_POWER_LIMIT_CONTROL_FILTERING_TIME_PARAMETER" }.Select(x => meter.Parameter(page, x)).ToArray();

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, rows)).ResultCode);
        Assert.Equal([LimiterPowerMonitoredValue.SumP.ToString(), "6", "5"], rows.Select(Shown));

        // The source takes one of the editor's valid items, found by its symbol, not a plain
        // string.
        rows[0].Values[0].Value = rows[0].Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == LimiterPowerMonitoredValue.SumP_N.ToString());
        rows[1].Values[0].Value = 4.5;
        rows[2].Values[0].Value = 10;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, rows)).ResultCode);
        await meter.Exchange(page, DeviceActionType.Read, rows);

        Assert.Equal([LimiterPowerMonitoredValue.SumP_N.ToString(), "4.5", "10"], rows.Select(Shown));
    }
}
