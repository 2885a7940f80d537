using Gurux.DLMS;
using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The Other configuration page (Oblatia.AdminTools.Libs.CEDLMSMeterShared) and the load profile configuration, each on a SPODES v4 meter of the
/// stand-in through its UI library, as DlmsMeterTests opens them.
/// </summary>
public class OtherConfigTests
{
    [Fact]
    public async Task The_self_diagnostic_log_fixation_is_read_written_and_read_back_keeping_the_other_bits()
    {
        // Uses a CE208, although the class summary speaks of a SPODES v4 meter.
        var (host, meter, stand) = await VersionHost.OpenDlms("CE208");
        await using var h = host;
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var fixation = meter.Parameter(other, "AT_SELF_DIAGNOSTIC_LOG_FIXATION");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Read, fixation)).ResultCode);
        Assert.Equal("AlwaysFix", ((ParameterItem)fixation.Values[0].Value!).Symbol);

        fixation.Values[0].Value = fixation.Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == "1");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Write, fixation)).ResultCode);
        fixation.Values[0].Value = null;
        await meter.Exchange(other, DeviceActionType.Read, fixation);

        Assert.Equal("1", ((ParameterItem)fixation.Values[0].Value!).Symbol);
        Assert.Equal((ushort)0x0007, stand.Meter.Objects.Find("0.0.164.200.1.255").Get(2));
    }

    [Fact]
    public async Task A_two_element_metering_setting_written_changes_its_bit_only_and_reads_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE208");
        await using var h = host;
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var monitoring = meter.Parameter(other, "AT_POWER_BALANCE_MONITORING");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Read, monitoring)).ResultCode);
        Assert.Equal("1", ((ParameterItem)monitoring.Values[0].Value!).Symbol);

        monitoring.Values[0].Value = monitoring.Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == "0");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Write, monitoring)).ResultCode);
        monitoring.Values[0].Value = null;
        await meter.Exchange(other, DeviceActionType.Read, monitoring);

        Assert.Equal("0", ((ParameterItem)monitoring.Values[0].Value!).Symbol);
        Assert.Equal((byte)0x11, stand.Meter.Objects.Find("0.0.164.180.2.255").Get(2));
    }

    [Fact]
    public async Task The_tilt_sensor_angle_limit_is_read_written_and_read_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE210");
        await using var h = host;
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var angle = meter.Parameter(other, "AT_TILT_SENSOR_ANGEL_MAX_PARAMETER");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Read, angle)).ResultCode);
        // The angle sits at index 1 and reads as a double. 45 is written as an int and stored as a
        // byte.
        Assert.Equal(30d, angle.Values[1].Value);

        angle.Values[1].Value = 45;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Write, angle)).ResultCode);
        angle.Values[1].Value = null;
        await meter.Exchange(other, DeviceActionType.Read, angle);

        Assert.Equal(45d, angle.Values[1].Value);
        Assert.Equal((byte)45, stand.Meter.Objects.Find("0.0.164.10.14.255").Get(2));
    }

    /// <summary>
    /// The profile configuration as the load profile page reads it: the registers captured, by their names in
    /// the map; a write replaces the registers and keeps the clock and the status; more than six are refused before
    /// anything is sent.
    /// </summary>
    [Fact]
    public async Task The_profile_configuration_written_reads_back_and_more_than_six_values_are_refused()
    {
        var (host, _, stand) = await VersionHost.OpenDlms("CE308");
        await using var h = host;
        var profile = stand.Meter.Objects.Find("1.0.99.1.0.255");
        // The state reads and writes below need an open session, which is closed at the end.
        await host.Session.OpenSoft(default);

        Assert.Equal("[\"Wai\",\"Wae\"]", await host.Session.ReadState("ST_PROFILE_CONFIGURATION"));
        // Writes three registers by their names in the map.
        Assert.True(await host.Session.WriteState("ST_PROFILE_CONFIGURATION", "[\"Wri\",\"Wre\",\"Wai\"]"));
        Assert.Equal("[\"Wri\",\"Wre\",\"Wai\"]", await host.Session.ReadState("ST_PROFILE_CONFIGURATION"));
        // 5 = the three registers written plus the clock and the status, which the write keeps.
        Assert.Equal(5, ((GXArray)profile.Get(3)!).Count);

        // Seven names exceed the six allowed. The write throws and logs
        // Log_ProfileConfigCountLimit.
        await Assert.ThrowsAnyAsync<Exception>(() => host.Session.WriteState("ST_PROFILE_CONFIGURATION", "[\"Wai\",\"Wae\",\"Wri\",\"Wre\",\"Wai\",\"Wae\",\"Wri\"]"));
        Assert.Contains((CeLogLevel.Error, "Log_ProfileConfigCountLimit"), host.Runtime.Log);
        // Still the three from the earlier write, so nothing reached the meter.
        Assert.Equal("[\"Wri\",\"Wre\",\"Wai\"]", await host.Session.ReadState("ST_PROFILE_CONFIGURATION"));
        await host.Session.CloseSoft(default);
    }
}
