using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The load control limits (the limiters of the load management page), the load relay's auto reactivation
/// settings and CE401's measuring modules registration command, each device in its SPODES v4 version as the
/// program loads it, against the DLMS meter stand-in.
/// </summary>
public class LoadLimitsTests
{
    /// <summary>Each limiter is read as its own state (ST_LIMITER_*): threshold, durations and actions; the active power one shown in kW.</summary>
    [Theory, InlineData("CE208"), InlineData("CE308")]
    public async Task The_limits_group_shows_every_limiter_of_the_meter(string device)
    {
        var (host, meter, _) = await VersionHost.OpenDlms(device);
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_LOAD_MANAGEMENT");
        var limiters = new[] { "LimiterPowerActiveParameter", "LimiterCurrentParameter", "LimiterVoltageParameter", "LimitImbalanceParameter", "LimitMagneticFieldPresentParameter", "LimitTemperatureParameter" }
            .Select(x => meter.Parameter(page, x)).ToArray();

        await meter.Exchange(page, DeviceActionType.Read, limiters);

        Assert.All(limiters, x => Assert.Equal(ParameterExecutionState.Success, x.ExecState));
        Assert.Equal([6f, 90f, 115f, 5f, null, 70f], limiters.Select(x => x.Values[1].Value));
        Assert.Equal((int)LimiterPowerMonitoredValue.SumP, limiters[0].Values[0].Value);
        Assert.Equal(14u, limiters[3].Values[2].Value);
        Assert.Equal(23u, limiters[4].Values[3].Value);
        Assert.Equal((int)RelayTypeForAction.RelayLoad, limiters[5].Values[4].Value);
        Assert.Equal((int)RelayTypeForAction.None, limiters[5].Values[5].Value);
        Assert.DoesNotContain(host.Runtime.Log, x => x.Message.Contains("Log_UnsupportedObject"));
    }

    [Fact]
    public async Task A_limiter_written_reads_back_and_a_threshold_not_a_number_is_refused_before_anything_is_sent()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_LOAD_MANAGEMENT");
        var current = meter.Parameter(page, "LimiterCurrentParameter");

        current.Values[1].Value = "x";
        await meter.Exchange(page, DeviceActionType.Write, current);
        Assert.Equal(ParameterExecutionState.Fail, current.ExecState);
        Assert.Equal(90f, stand.Meter.Objects.Find("0.0.17.0.1.255").Get(4));

        current.Values[1].Value = 120;
        current.Values[2].Value = 30;
        current.Values[3].Value = 40;
        current.Values[4].Value = (int)RelayTypeForAction.None;
        current.Values[5].Value = (int)RelayTypeForAction.RelayLoad;
        await meter.Exchange(page, DeviceActionType.Write, current);
        Assert.Equal(ParameterExecutionState.Success, current.ExecState);
        foreach (var value in current.Values)
            value.Value = null;
        await meter.Exchange(page, DeviceActionType.Read, current);

        Assert.Equal([null, 120f, 30u, 40u, (int)RelayTypeForAction.None, (int)RelayTypeForAction.RelayLoad], current.Values.Select(x => x.Value));
        Assert.Equal(120f, stand.Meter.Objects.Find("0.0.17.0.1.255").Get(4));
    }

    /// <summary>The load relay's auto reactivation group (CE210, and CE310 on the CE308 driver): the limit is written and read back, the count read.</summary>
    [Theory, InlineData("CE310")]
    public async Task The_auto_reactivation_limit_written_reads_back(string device)
    {
        var (host, meter, stand) = await VersionHost.OpenDlms(device);
        await using var _ = host;
        var page = meter.Node("AT_LIB_NODE_RELAY_LOAD");
        var limit = meter.Parameter(page, "ST_LOADRELAY1_AUTO_TRIGGERING_LIMITER_PARAMETER");
        var count = meter.Parameter(page, "ST_LOADRELAY1_UNSUCCESSFUL_TRIGGERING_CURRENT_NUMBER_PARAMETER");

        await meter.Exchange(page, DeviceActionType.Read, limit, count);
        Assert.Equal(3d, limit.Values[0].Value);
        Assert.Equal(ParameterExecutionState.Success, count.ExecState);

        limit.Values[0].Value = 5;
        await meter.Exchange(page, DeviceActionType.Write, limit);
        limit.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, limit);

        Assert.Equal(5d, limit.Values[0].Value);
        Assert.Equal((byte)5, stand.Meter.Objects.Find("0.0.164.172.4.255").Get(2));
    }
}
