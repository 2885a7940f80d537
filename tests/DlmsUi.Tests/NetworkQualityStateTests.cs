using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// State > network quality parameters (voltage deviations, powers of the integration interval, daily powers,
/// reactive power factor, quality status), the current state page's own rows and the high-frequency field sensor of
/// State > external influences, read through the device UI libraries against the DLMS stand-in.
/// </summary>
public class NetworkQualityStateTests
{
    /// <summary>
    /// Joins every value of a row as a float with "/", for example "150/1500".
    /// </summary>
    private static string Row(Parameter p) => string.Join("/", p.Values.Select(v => Convert.ToSingle(v.Value)));

    /// <summary>The deviations shown: the sum (single-phase), phases (three-phase v2), phases and lines (v4), lines (CE401).</summary>
    [Theory]
    [InlineData("Oblatia.AdminTools.Libs.CE208", "CE208", "CE208 (SPODES v2)", "CE208", "AT_LINE_VOLTAGE_DEVIATION=1.5/2.5")]
    [InlineData("Oblatia.AdminTools.Libs.CE307", "CE307", "CE307 (SPODES v2)", "CE307", "AT_LINE_VOLTAGE_DEVIATION_PHASE_C=1.03/2.03")]
    [InlineData("Oblatia.AdminTools.Libs.CE308", "CE308", "CE308 (SPODES v4)", "CE308", "AT_LINE_VOLTAGE_DEVIATION_PHASE_A=1.01/2.01,AT_LINE_VOLTAGE_DEVIATION_CA=1.13/2.13")]
    [InlineData("Oblatia.AdminTools.Libs.CE401", "CE401", "CE401 (SPODES v4)", "CE401", "AT_LINE_VOLTAGE_DEVIATION_AB=1.11/2.11")]
    public async Task The_network_quality_page_shows_the_deviations_and_powers(string folder, string device, string version, string type, string deviations)
    {
        var (host, meter, _) = await VersionHost.OpenDlms(folder, device, version, type);
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_STATE_NETWORK_QUALITY_PARAMETERS");

        // No parameters are listed, so the whole page is read.
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);

        // Each InlineData entry is a comma-separated list of "key=value" pairs. The value is the
        // row as Row formats it.
        foreach (var (key, value) in deviations.Split(',').Select(x => x.Split('=')).Select(x => (x[0], x[1])))
            Assert.Equal(value, Row(meter.Parameter(page, key)));
        Assert.Equal("150/1500", Row(meter.Parameter(page, "AT_POWER_ACTIVE_ON_INTEGRATION_INTERVAL")));
        Assert.Equal("1370/13700", Row(meter.Parameter(page, "AT_POWER_REACTIVE_ON_INTEGRATION_INTERVAL")));
        Assert.Equal("90/900", Row(meter.Parameter(page, "AT_POWER_FULL_ON_INTEGRATION_INTERVAL")));
        Assert.Equal("4100", meter.Parameter(page, "AT_DAILY_ACTIVE_POWER_BY_DAY_PARAMETER").Values[0].Value?.ToString());
        Assert.Equal("4400", meter.Parameter(page, "AT_DAILY_ACTIVE_POWER_AVG_PEAK_PARAMETER").Values[0].Value?.ToString());
        Assert.Equal("0.45", meter.Parameter(page, "AT_REACTIVE_POWER_FACTOR_MAX_PARAMETER").Values[0].Value?.ToString());
        Assert.Contains("VoltageIncreaseMore10Persent", meter.Parameter(page, "AT_NETWORK_QUALITY_STATUS").Values[0].Value?.ToString());
        Assert.DoesNotContain(host.Runtime.Log, x => x.Message.Contains("Log_UnsupportedObject"));
    }

    [Fact]
    public async Task The_current_state_page_shows_the_meters_own_state()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE308");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_STATE_CURRENT");
        // A choice shows its display Value, any other value its ToString, and null shows as "".
        string Shown(string key) => meter.Parameter(page, key).Values[0].Value is ParameterItem item ? item.Value : meter.Parameter(page, key).Values[0].Value?.ToString() ?? "";

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read)).ResultCode);

        Assert.Equal("01 01:01:01", Shown("AT_STATE_OPERATION_TIME"));
        Assert.Equal("27", Shown("AT_TEMPERATURE_INTO_ENCLOSURE"));
        Assert.Equal("1", Shown("AT_LITHIUM_BATTERY_STATUS"));
        Assert.Equal("3.12", Shown("AT_LITHIUM_BATTERY_VOLTAGE"));
        Assert.Equal("2", Shown("AT_STATE_CURRENT_TARIFF"));
        Assert.Equal("Ok", Shown("AT_STATE_DATE_TIME_STATUS"));
        Assert.Equal("Internal", Shown("AT_STATE_DATE_TIME_SOURCE"));
    }

    /// <summary>The opening groups read the rows the window ticked.</summary>
    [Fact]
    public async Task The_external_influences_page_shows_the_high_frequency_field_sensor()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE308");
        await using var _h = host;
        var page = meter.Node("AT_LIB_NODE_STATE_EXTERNAL_INFLUENCES");
        var sensor = meter.Parameter(page, "AT_HF_OPEN_SENSOR_CURRENT_STATE");

        // Only the sensor row is listed. The test checks the row itself, not the exchange's result
        // code.
        await meter.Exchange(page, DeviceActionType.Read, sensor);

        Assert.Equal("1", ((ParameterItem)sensor.Values[0].Value!).Value);
    }
}
