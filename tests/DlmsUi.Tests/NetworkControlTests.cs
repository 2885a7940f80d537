using MeterStandIn;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace DlmsUi.Tests;

/// <summary>
/// The Network control and Power quality control pages (Oblatia.AdminTools.Libs.CEDLMSMeterShared) and the transformation ratios group of the Other page,
/// each on a SPODES v4 meter of the stand-in through its UI library, as DlmsMeterTests opens them.
/// </summary>
public class NetworkControlTests
{
    /// <summary>
    /// Picks the choice with the given symbol from the parameter's editor list. Single throws if
    /// the symbol is missing or appears twice.
    /// </summary>
    private static ParameterItem Item(Parameter parameter, string symbol) =>
        parameter.Values[0].Editor!.ValidValues!.OfType<ParameterItem>().Single(x => x.Symbol == symbol);

    [Fact]
    public async Task The_network_control_page_reads_the_meter_and_written_intervals_and_thresholds_read_back()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var h = host;
        var page = meter.Node("AT_LIB_NOTE_NETWORK_AND_CONSUMPTION_MODE_CONTROL_PAGE");
        var interval = meter.Parameter(page, "AT_INTEGRATION_INTERVAL_NETWORK");
        var period = meter.Parameter(page, "AT_MAXIMUM_POWER_INTEGRATION_PERIOD");
        var factor = meter.Parameter(page, "AT_REACTIVE_POWER_FACTOR_THRESHOLD");
        var differential = meter.Parameter(page, "AT_DIFFERENTIAL_CURRENT_THRESHOLD");
        var power = meter.Parameter(page, "AT_ACTIVE_POWER_THRESHOLD");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, interval, period, factor, differential, power)).ResultCode);
        Assert.Equal("Interval_1800", ((ParameterItem)interval.Values[0].Value!).Symbol);
        Assert.Equal("Interval_1800", ((ParameterItem)period.Values[0].Value!).Symbol);
        Assert.Equal(0.5, Convert.ToDouble(factor.Values[0].Value));
        Assert.Equal(5, Convert.ToDouble(differential.Values[0].Value));
        Assert.Equal(5, Convert.ToDouble(power.Values[0].Value));

        interval.Values[0].Value = Item(interval, "Interval_900");
        period.Values[0].Value = Item(period, "Interval_720");
        factor.Values[0].Value = 0.75;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, interval, period, factor)).ResultCode);
        // Cleared before the read, so the asserts after it see values read from the meter, not the
        // ones left from the write.
        interval.Values[0].Value = period.Values[0].Value = factor.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, interval, period, factor);

        Assert.Equal("Interval_900", ((ParameterItem)interval.Values[0].Value!).Symbol);
        Assert.Equal("Interval_720", ((ParameterItem)period.Values[0].Value!).Symbol);
        Assert.Equal(0.75, Convert.ToDouble(factor.Values[0].Value));
        Assert.Equal(720u, stand.Meter.Objects.Find("1.0.1.4.0.255").Get(8));
    }

    /// <summary>The 30-second current threshold (CEx10): the driver writes it only up to 120 % of the maximum current (60 A).</summary>
    [Fact]
    public async Task The_30_second_current_threshold_written_reads_back_and_one_over_120_percent_of_the_maximum_current_is_refused()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE210");
        await using var h = host;
        var page = meter.Node("AT_LIB_NOTE_NETWORK_AND_CONSUMPTION_MODE_CONTROL_PAGE");
        var threshold = meter.Parameter(page, "ST_CURRENT_THRESHOLD_TO_EXCEED_WITHIN_30_SECOND");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, threshold)).ResultCode);
        Assert.Equal(70, Convert.ToDouble(threshold.Values[0].Value));

        // 72 is exactly 120 % of 60 A, so it is still accepted.
        threshold.Values[0].Value = 72;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, threshold)).ResultCode);
        threshold.Values[0].Value = 73;
        // No result code is checked here: the refusal shows only in the parameter's ExecState.
        await meter.Exchange(page, DeviceActionType.Write, threshold);
        Assert.Equal(ParameterExecutionState.FAIL, threshold.ExecState);
        threshold.Values[0].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, threshold);

        Assert.Equal(72, Convert.ToDouble(threshold.Values[0].Value));
        // The meter keeps 72 as a float, so 73 never reached it.
        Assert.Equal(72f, stand.Meter.Objects.Find("1.0.11.35.0.255").Get(2));
    }

    /// <summary>
    /// The power quality page's thresholds; a voltage threshold is written only above the thresholds ranked below it
    /// as the meter holds them (a dip at or below the interruption threshold, 50 %, is refused).
    /// </summary>
    [Fact]
    public async Task The_power_quality_page_reads_the_meter_and_a_written_dip_threshold_reads_back_unless_at_the_interruption_threshold()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var h = host;
        var page = meter.Node("AT_LIB_NODE_POWER_QUALITY_CONTROL_PAGE");
        var agreed = meter.Parameter(page, "AT_POWER_QUALITY_AGREED_VOLTAGE_POWER_SUPPLY");
        var dip = meter.Parameter(page, "AT_POWER_QUALITY_VOLTAGE_DIP");
        var frequency = meter.Parameter(page, "AT_POWER_QUALITY_FREQUENCY_DEVIATION_THRESHOLD");
        var asymmetry = meter.Parameter(page, "AT_TIME_ASYMMETRY_COEFFICIENT_THRESHOLD");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, agreed, dip, frequency, asymmetry)).ResultCode);
        // Index 1 holds the threshold's number for both the agreed voltage and the dip.
        Assert.Equal(230, Convert.ToDouble(agreed.Values[1].Value));
        Assert.Equal(90, Convert.ToDouble(dip.Values[1].Value));
        // Compared to three decimal places, because the value passes through floating point.
        Assert.Equal(0.2, Convert.ToDouble(frequency.Values[0].Value), 3);
        Assert.Equal(60, Convert.ToDouble(asymmetry.Values[0].Value));

        dip.Values[1].Value = 85;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Write, dip)).ResultCode);
        // 50 equals the interruption threshold held by the meter, so the write must be refused.
        dip.Values[1].Value = 50;
        await meter.Exchange(page, DeviceActionType.Write, dip);
        Assert.Equal(ParameterExecutionState.FAIL, dip.ExecState);
        dip.Values[1].Value = null;
        await meter.Exchange(page, DeviceActionType.Read, dip);

        Assert.Equal(85, Convert.ToDouble(dip.Values[1].Value));
        // The meter keeps the last accepted 85, stored as a byte.
        Assert.Equal((byte)85, stand.Meter.Objects.Find("1.0.12.31.0.255").Get(2));
    }

    /// <summary>A dip threshold read is kept in the device's store and shown again by a device made over that store.</summary>
    [Fact]
    public async Task A_dip_threshold_read_is_shown_again_from_the_store_by_a_new_device()
    {
        var (host, meter, _) = await VersionHost.OpenDlms("CE308");
        await using var h = host;
        var store = new MemoryStore();
        // The store is set before the read so that the read's values are saved into it.
        meter.Device.SetStore(store);
        var page = meter.Node("AT_LIB_NODE_POWER_QUALITY_CONTROL_PAGE");
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(page, DeviceActionType.Read, meter.Parameter(page, "AT_POWER_QUALITY_VOLTAGE_DIP"))).ResultCode);

        // The new device does no exchange. The 90 it shows can come only from the shared store.
        var again = host.CreateDevice();
        again.Device.SetStore(store);

        Assert.Equal(90, Convert.ToDouble(again.Parameter(again.Node("AT_LIB_NODE_POWER_QUALITY_CONTROL_PAGE"), "AT_POWER_QUALITY_VOLTAGE_DIP").Values[1].Value));
    }

    /// <summary>
    /// A key/value store held in memory. Saving the same key again overwrites it.
    /// </summary>
    private sealed class MemoryStore : Dictionary<string, string>, IKeyValueStore
    {
        public void Save(string key, string value) => this[key] = value;
        /// <summary>
        /// A missing key gives null.
        /// </summary>
        public string Load(string key) => TryGetValue(key, out var value) ? value : null!;
        /// <summary>
        /// The async members complete at once over the synchronous ones.
        /// </summary>
        public Task SaveAsync(string key, string value, CancellationToken cancellation = default) { Save(key, value); return Task.CompletedTask; }
        public Task<string> LoadAsync(string key, CancellationToken cancellation = default) => Task.FromResult(Load(key));
    }

    /// <summary>
    /// The transformation ratios group: the ratios used (bit 0 of the energy accounting settings, the direction bit kept)
    /// and the current and voltage ratios; the ratios are written only on a meter of 10 A maximum current.
    /// </summary>
    [Fact]
    public async Task The_transformation_ratios_read_and_written_read_back_on_a_10_A_meter()
    {
        var (host, meter, stand) = await VersionHost.OpenDlms("CE308");
        await using var h = host;
        // Set before the page is read, because whether the ratios can be written depends on the
        // maximum current.
        stand.Meter.Objects.Find("1.0.0.6.3.255").Set(2, (ushort)10000, Gurux.DLMS.Enums.DataType.UInt16);
        // Both bits start set, so the write of false below shows bit 0 cleared while bit 1 is kept
        // (0x03 becomes 0x02).
        stand.Meter.Objects.Find("0.0.135.220.0.255").Set(2, (byte)0x03, Gurux.DLMS.Enums.DataType.UInt8);
        var other = meter.Node("AT_LIB_NODE_OTHER");
        var used = meter.Parameter(other, "AT_DEVICE_USING_KTR");
        var current = meter.Parameter(other, "AT_DEVICE_KTT");
        var voltage = meter.Parameter(other, "AT_DEVICE_KTN");

        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Read, used, current, voltage)).ResultCode);
        Assert.Equal(true, used.Values[0].Value);
        Assert.Equal((ushort)100, current.Values[0].Value);
        Assert.Equal((ushort)100, voltage.Values[0].Value);

        used.Values[0].Value = false;
        // Plain ints are assigned here, but the read back returns ushorts.
        current.Values[0].Value = 200;
        voltage.Values[0].Value = 35;
        Assert.Equal(ResultCode.Ok, (await meter.Exchange(other, DeviceActionType.Write, used, current, voltage)).ResultCode);
        used.Values[0].Value = current.Values[0].Value = voltage.Values[0].Value = null;
        await meter.Exchange(other, DeviceActionType.Read, used, current, voltage);

        Assert.Equal(false, used.Values[0].Value);
        Assert.Equal((ushort)200, current.Values[0].Value);
        Assert.Equal((ushort)35, voltage.Values[0].Value);
        Assert.Equal((byte)0x02, stand.Meter.Objects.Find("0.0.135.220.0.255").Get(2));
    }
}
