using Gurux.DLMS;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;

namespace DlmsUi.Tests;

/// <summary>
/// The limits group written as the user writes it (Select all, Write) on the page that shows it (CE401: Telemetry;
/// the others: Load management), SPODES v4, against the DLMS meter stand-in of the type.
/// </summary>
public class LimitsWriteTests
{
    private static readonly string[] Limiters = ["LimiterPowerActiveParameter", "LimiterCurrentParameter", "LimiterVoltageParameter",
        "LimitImbalanceParameter", "LimitMagneticFieldPresentParameter", "LimitTemperatureParameter"];

    private static TreeNode Page(UiDevice meter, string device) => meter.Node(device == "CE401" ? "AT_LIB_NODE_TELEMETRY" : "AT_LIB_NODE_LOAD_MANAGEMENT");

    /// <summary>The active power limiter keeps monitoring the total active power (1.0.1.7.0.255), not phase A's.</summary>
    [Fact]
    public async Task The_power_limiter_written_keeps_the_total_active_power_as_its_monitor()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE401");
        await using var _ = host;
        var page = Page(meter, "CE401");
        var power = meter.Parameter(page, "LimiterPowerActiveParameter");
        await meter.Exchange(page, DeviceActionType.Read, power);

        power.Values[1].Value = 7.5;
        await meter.Exchange(page, DeviceActionType.Write, power);

        Assert.Equal(ParameterExecutionState.Success, power.ExecState);
        Assert.Equal(7500f, stand.Meter.Objects.Find("0.0.17.0.0.255").Get(4));
        Assert.Equal(new byte[] { 1, 0, 1, 7, 0, 255 }, ((GXStructure)stand.Meter.Objects.Find("0.0.17.0.0.255").Get(2))[1]);
    }

    /// <summary>
    /// Every limiter read is written back: the imbalance row holds the meter's threshold (the differential current
    /// threshold, not written from this row), so the magnetic field and temperature limiters after it reach the meter.
    /// </summary>
    [Theory, InlineData("CE210"), InlineData("CE401")]
    public async Task All_limiters_read_are_written_and_read_back(string device)
    {
        var (host, meter, stand) = await VersionHost.OpenDlms(device);
        await using var _ = host;
        var page = Page(meter, device);
        var limiters = Limiters.Select(x => meter.Parameter(page, x)).ToArray();
        await meter.Exchange(page, DeviceActionType.Read, limiters);
        Assert.Equal(5f, limiters[3].Values[1].Value);

        limiters[4].Values[2].Value = 33;
        limiters[5].Values[3].Value = 44;
        await meter.Exchange(page, DeviceActionType.Write, limiters);
        Assert.All(limiters, x => Assert.Equal(ParameterExecutionState.Success, x.ExecState));
        foreach (var limiter in limiters)
            limiter.Values[2].Value = limiter.Values[3].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, limiters);

        Assert.Equal([33u, 44u], new[] { limiters[4].Values[2].Value, limiters[5].Values[3].Value });
        Assert.Equal(33u, stand.Meter.Objects.Find("0.0.17.0.3.255").Get(6));
        Assert.Equal(44u, stand.Meter.Objects.Find("0.0.17.0.5.255").Get(7));
        Assert.Equal((int)LimiterPowerMonitoredValue.SumP, limiters[0].Values[0].Value);
    }
}
