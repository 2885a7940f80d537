/*
 * Tests that construct the SMP-M device cores directly and give each one a configuration and the
 * protocol and channel stores from a Meter. After starting a session they check reads and writes
 * against fixed expected values. Two helpers build measurement descriptors and pull a single value
 * out of a read result. The cases cover CE307 states, measurements, hour-profile windows,
 * thresholds, the relay, the clock and special days, a Ce100SmpmDevice read, and the Nero device's
 * energies, relay and hour profile. One Nero test checks the relay through a second SmpmDevice
 * opened on the same Meter.
 */
using System.Text.Json;
using Oblatia.Cloud.DuckTyping;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Model;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmNeroCore;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;

namespace Smpm.Tests;

/// <summary>
/// The jobs of the SMP-M device cores as their drivers run them: the CE307 driver (Oblatia.Hes.Exchanger.Drivers.CE307) makes a
/// SmpmDevice(runtime, "CE307") for PROTO_SMP_M and a SmpmNeroDevice for PROTO_SMP_M_NERO, the CE100
/// driver (Oblatia.Hes.Exchanger.Drivers.CE100) a Ce100SmpmDevice; each is given the configuration and the library stores of a session.
/// </summary>
public class DeviceTests
{
    /// <summary>
    /// A null tag gives an empty tag dictionary, so the descriptor carries no tag category at all;
    /// otherwise one entry maps tagCategory to tag.
    /// </summary>
    private static MeasurementDescriptor Descriptor(string dataType, string physType, string tagCategory, string? tag,
        PeriodType period, uint? periodValue = null) =>
        new(dataType, physType, tag == null ? new Dictionary<string, string>() : new Dictionary<string, string> { [tagCategory] = tag },
            period, periodValue);

    /// <summary>
    /// Finds the one entry whose key equals the descriptor, then expects exactly one measurement in
    /// its sequence. A missing or repeated key, or a sequence of any other length, fails Single.
    /// </summary>
    private static double Value(KeyValuePair<MeasurementDescriptor, TimestampSequence<Measurement>>[] read,
        MeasurementDescriptor descriptor) => read.Single(x => x.Key == descriptor).Value.Single().Value.Value;

    private static async Task<Device> Open(Meter meter, Device device, string protocol, string map)
    {
        // Init must come before StartSession. A session that does not start fails the test here
        // instead of at a later read.
        await device.Init(meter.Configuration(protocol, map), meter.Protocols, meter.Channels);
        Assert.True(await device.StartSession());
        return device;
    }

    [Fact]
    public async Task A_CE307_session_opens_and_reads_the_meter_states()
    {
        await using var meter = new Meter();
        var device = await Open(meter, new SmpmDevice(meter.Runtime, "CE307"), "PROTO_SMP_M", "PROTO_MAP_SMP_M_CE307_V1");

        // Three states are read in one ReadStates call and turned into a dictionary keyed by state
        // name.
        var states = (await device.ReadStates(["ST_SERIAL_NUMBER", "ST_DEVICE_TYPE", "ST_PROFILE_PERIOD"]))
            .ToDictionary(x => x.Key, x => x.Value);
        // Parsed as a DateTimeOffset and taken as its clock DateTime, which is then compared with
        // local now within a minute either way.
        var clock = DateTimeOffset.Parse((await device.ReadState("ST_DEVICE_TIME"))!).DateTime;
        await device.CompleteSession();

        Assert.Equal("123456789", states["ST_SERIAL_NUMBER"]);
        Assert.Equal("13070", states["ST_DEVICE_TYPE"]);
        Assert.Equal("3600", states["ST_PROFILE_PERIOD"]);
        Assert.InRange(clock, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    /// <summary>The device views its protocol library's object as ISmpmProtocol, also when that object's class is not public.</summary>
    [Fact]
    public void A_protocol_object_of_a_non_public_class_is_viewed_as_the_SMP_M_protocol()
    {
        // HiddenProtocol implements no interface and is a private nested class. As still maps the
        // ISmpmProtocol calls onto its matching public methods.
        var protocol = new HiddenProtocol().As<ISmpmProtocol>()!;

        // The fixed bytes that HiddenProtocol's method returns come back, which shows the call
        // reached it.
        Assert.Equal([0x20, 7], protocol.GenerateSetTimePacket(DateTime.Now));
    }

    /// <summary>
    /// Every method returns a fixed value. Only GenerateSetTimePacket is called, to show that calls
    /// go through, not to check packet content.
    /// </summary>
    private sealed class HiddenProtocol
    {
        public byte[] GenerateDlGroupRequestPacket(List<byte[]> bufs, CancellationToken ct) => [];
        public byte[] GenerateDlGetDataPacket(DateTime dt, List<SmpmPacketInfo> packs, CancellationToken ct) => [];
        public byte[] GenerateSetLCRPacket(int relayId, int relayOperation, CancellationToken ct) => [];
        public byte[] GenerateSetTimePacket(DateTime dt, CancellationToken ct) => [0x20, 7];
        public ISmpmPacket<SmpmPacketsUlId>? DeserialiseUlPacket(byte[] buf, CancellationToken ct) => null;
        public byte[] GenerateSetWriteParametersPacket(ISmpmPacket<SmpmPacketsDlId> packet, CancellationToken ct) => [];
    }

    [Fact]
    public async Task A_CE307_reads_current_energies_network_parameters_daily_energies_and_the_hour_profile()
    {
        await using var meter = new Meter();
        var device = await Open(meter, new SmpmDevice(meter.Runtime, "CE307"), "PROTO_SMP_M", "PROTO_MAP_SMP_M_CE307_V1");
        var t0 = Descriptor("DT_CURRENT", "PHT_WAI", "TAG_CAT_TARIFF", "T0", PeriodType.PERIOD_TYPE_NONE);
        var t2 = Descriptor("DT_CURRENT", "PHT_WAI", "TAG_CAT_TARIFF", "T2", PeriodType.PERIOD_TYPE_NONE);
        var reactive = Descriptor("DT_CURRENT", "PHT_WRI", "TAG_CAT_TARIFF", "T0", PeriodType.PERIOD_TYPE_NONE);
        var voltageB = Descriptor("DT_PARAMETERS", "PHT_U", "TAG_CAT_PHASE", "PHASE_B", PeriodType.PERIOD_TYPE_NONE);
        // Frequency has no phase tag, so its descriptor holds an empty tag dictionary.
        var frequency = Descriptor("DT_PARAMETERS", "PHT_f", "TAG_CAT_PHASE", null, PeriodType.PERIOD_TYPE_NONE);
        var daily = Descriptor("DT_INTEGRAL", "PHT_WAI", "TAG_CAT_TARIFF", "T0", PeriodType.PT_TIMECORR, 1);
        var profile = Descriptor("DT_INTERVAL", "PHT_WAI", "TAG_CAT_TARIFF", null, PeriodType.PT_FIXED, 60);

        var now = DateTime.UtcNow;
        // Five current and parameter descriptors are read in one call, with start and end at the
        // same instant.
        var read = await device.ReadMeasurements([t0, t2, reactive, voltageB, frequency], now, now);
        // Local midnight of today, expressed in UTC. The daily window then covers the two days
        // before today begins.
        var midnight = DateTime.Now.Date.ToUniversalTime();
        var days = await device.ReadMeasurements([daily], midnight.AddDays(-2), midnight);
        // The profile window is the last 24 hours up to now.
        var hours = await device.ReadMeasurements([profile], now.AddDays(-1), now);
        await device.CompleteSession();

        Assert.Equal(12345670, Value(read, t0));
        Assert.Equal(4345550, Value(read, t2));
        Assert.Equal(2345600, Value(read, reactive));
        Assert.Equal(229, Value(read, voltageB));
        Assert.Equal(50, Value(read, frequency));
        // Two daily values for a two-day window. They are sorted first, so their order in the
        // result does not matter.
        Assert.Equal([12324670, 12335170], days.Where(x => x.Key == daily).SelectMany(x => x.Value).Select(x => x.Value.Value).Order());
        // Every profile hour holds 440. The NotEmpty below is needed because All passes on an
        // empty sequence.
        Assert.All(hours.Single(x => x.Key == profile).Value, x => Assert.Equal(440, x.Value.Value));
        Assert.NotEmpty(hours.Single(x => x.Key == profile).Value);
    }

    /// <summary>
    /// The hour profile of a window asks the 8-hour blocks from the one holding its end: every hour stamp from
    /// the start to the end comes back, also past midnight and in the block the end falls in.
    /// </summary>
    [Fact]
    public async Task A_CE307_hour_profile_holds_every_hour_of_the_window_to_its_end()
    {
        await using var meter = new Meter();
        var device = await Open(meter, new SmpmDevice(meter.Runtime, "CE307"), "PROTO_SMP_M", "PROTO_MAP_SMP_M_CE307_V1");
        var profile = Descriptor("DT_INTERVAL", "PHT_WAI", "TAG_CAT_TARIFF", null, PeriodType.PT_FIXED, 60);
        // The local bounds are converted to UTC for the call, and the result stamps are keyed back
        // in local time so the asserts can look them up by local hour.
        async Task<Dictionary<DateTime, double>> Hours(DateTime from, DateTime to)
            => (await device.ReadMeasurements([profile], from.ToUniversalTime(), to.ToUniversalTime())).Single().Value
                .ToDictionary(x => x.Timestamp.LocalDateTime, x => x.Value.Value);

        // 20:00 local time. The first window runs to 02:00 past midnight, and the second runs from
        // 06:00 to 12:00 the next day.
        var evening = new DateTime(2026, 12, 13, 20, 0, 0, DateTimeKind.Local);
        var night = await Hours(evening, evening.AddHours(6));
        var morning = await Hours(evening.AddHours(10), evening.AddHours(16));
        await device.CompleteSession();

        // Range(0, 7) gives seven stamps, 20:00 through 02:00, so the end hour itself must be in
        // the result.
        Assert.All(Enumerable.Range(0, 7), h => Assert.Equal(440, night[evening.AddHours(h)]));
        // Range(10, 7) gives 06:00 through 12:00; again the window's end stamp is included.
        Assert.All(Enumerable.Range(10, 7), h => Assert.Equal(440, morning[evening.AddHours(h)]));
    }

    [Fact]
    public async Task A_CE307_threshold_written_is_read_back_and_the_relay_and_clock_follow_their_commands()
    {
        await using var meter = new Meter();
        // The cast gives access to FuncRelay and FuncSetTime, which are used below.
        var device = (SmpmDevice)await Open(meter, new SmpmDevice(meter.Runtime, "CE307"), "PROTO_SMP_M", "PROTO_MAP_SMP_M_CE307_V1");
        // Pulls the temperature limiter's value out of the ST_THRESHOLDS JSON. Single fails if
        // that entry is missing or repeated.
        string? Temperature(string? json) => JsonSerializer.Deserialize<ThresholdsDTO>(json!)!.Thresholds
            .Single(x => x.ObjectType == "THR_LIMITER_TEMPERATURE").Value!.Value;

        var before = Temperature(await device.ReadState("ST_THRESHOLDS"));
        // The write uses the threshold's own symbol, and the change must show up when
        // ST_THRESHOLDS is read again.
        Assert.True(await device.WriteState("THR_LIMITER_TEMPERATURE", "75"));
        var after = Temperature(await device.ReadState("ST_THRESHOLDS"));
        // Called with an empty second argument; the load relay state read afterwards must be
        // "False".
        await device.FuncRelay("FUNC_RELAY_TURN_OFF", "");
        var relay = await device.ReadState("ST_DIO_LOADRELAY1");
        // Sets the meter clock two hours ahead, and the clock read back must fall within a minute
        // of that.
        await device.FuncSetTime(DateTime.Now.AddHours(2));
        var clock = DateTimeOffset.Parse((await device.ReadState("ST_DEVICE_TIME"))!).DateTime;
        await device.CompleteSession();

        Assert.Equal("70", before);
        Assert.Equal("75", after);
        Assert.Equal("False", relay);
        Assert.InRange(clock, DateTime.Now.AddHours(2).AddMinutes(-1), DateTime.Now.AddHours(2).AddMinutes(1));
    }

    [Fact]
    public async Task A_CE307_differential_current_threshold_is_read_in_amperes()
    {
        await using var meter = new Meter();
        var device = await Open(meter, new SmpmDevice(meter.Runtime, "CE307"), "PROTO_SMP_M", "PROTO_MAP_SMP_M_CE307_V1");

        var thresholds = JsonSerializer.Deserialize<ThresholdsDTO>((await device.ReadState("ST_THRESHOLDS"))!)!.Thresholds;
        await device.CompleteSession();

        var differential = thresholds.Single(x => x.ObjectType == "THR_OVER_DIFF_CURRENT_VALUE").Value!;
        // The value and its unit are checked together as one tuple.
        Assert.Equal(("30", "MEAS_U_AMPERE"), (differential.Value, differential.ValueUnit));
    }

    [Fact]
    public async Task A_CE307_special_days_table_written_as_the_page_sends_it_is_read_back()
    {
        await using var meter = new Meter();
        var device = await Open(meter, new SmpmDevice(meter.Runtime, "CE307"), "PROTO_SMP_M", "PROTO_MAP_SMP_M_CE307_V1");
        // Two special days are serialized to JSON text and written as one state value.
        var table = JsonSerializer.Serialize(new SpecialDaysDTO([new SpecialDay(new DateOnly(2027, 3, 8), 2), new SpecialDay(new DateOnly(2027, 5, 9), 3)]));

        Assert.True(await device.WriteState("ST_SPECIAL_DAYS_TABLE", table));
        var read = JsonSerializer.Deserialize<SpecialDaysDTO>((await device.ReadState("ST_SPECIAL_DAYS_TABLE"))!)!;
        await device.CompleteSession();

        // The tuples are sorted, so the order the table comes back in does not matter. DayId is
        // compared as a byte.
        Assert.Equal([(new DateOnly(2027, 3, 8), (byte)2), (new DateOnly(2027, 5, 9), (byte)3)],
            read.SpecialDays.Select(x => (x.Date, x.DayId)).Order());
    }

    [Fact]
    public async Task A_CE100_in_SMP_M_mode_opens_its_session_and_reads_energies_and_network_parameters()
    {
        await using var meter = new Meter();
        // The CE100 core runs on the same protocol and map symbols as the CE307 tests.
        var device = await Open(meter, new Ce100SmpmDevice(meter.Runtime), "PROTO_SMP_M", "PROTO_MAP_SMP_M_CE307_V1");
        // The total as the CE100 current page asks it (its MainPartInDays is Days).
        var t0 = Descriptor("DT_CURRENT", "PHT_WAI", "TAG_CAT_TARIFF", "T0", PeriodType.Days);
        // T1, voltage and current use period P0, while T0 uses Days.
        var t1 = Descriptor("DT_CURRENT", "PHT_WAI", "TAG_CAT_TARIFF", "T1", PeriodType.P0);
        var voltage = Descriptor("DT_PARAMETERS", "PHT_U", "TAG_CAT_PHASE", null, PeriodType.P0);
        var current = Descriptor("DT_PARAMETERS", "PHT_I", "TAG_CAT_PHASE", null, PeriodType.P0);

        var now = DateTime.UtcNow;
        var read = await device.ReadMeasurements([t0, t1, voltage, current], now, now);
        await device.CompleteSession();

        Assert.Equal(12345670, Value(read, t0));
        Assert.Equal(8000120, Value(read, t1));
        Assert.Equal(230, Value(read, voltage));
        // An exact double comparison, so the current must come back as 5.12 with no rounding
        // difference.
        Assert.Equal(5.12, Value(read, current));
    }

    [Fact]
    public async Task A_Nero_device_reads_current_and_daily_energies_and_switches_the_relay()
    {
        await using var meter = new Meter();
        // The cast gives access to FuncRelay.
        var device = (SmpmNeroDevice)await Open(meter, new SmpmNeroDevice(meter.Runtime), "PROTO_SMP_M_NERO", "PROTO_MAP_SMP_M_NERO_CE307_V1");
        var total = Descriptor("DT_CURRENT", "PHT_WAE", "TAG_CAT_TARIFF", "T0", PeriodType.Instant);
        var daily = Descriptor("DT_INTEGRAL", "PHT_WAI", "TAG_CAT_TARIFF", "T0", PeriodType.Days, 1);

        // Local time here, whereas the CE307 tests pass UTC bounds.
        var now = DateTime.Now;
        var read = await device.ReadMeasurements([total], now, now);
        var days = await device.ReadMeasurements([daily], now.AddDays(-2), now);
        await device.FuncRelay("FUNC_RELAY_TURN_OFF", "");

        Assert.Equal(12340, Value(read, total));
        // Three daily values for a two-day window ending now, where the CE307 window ending at
        // midnight gave two.
        Assert.Equal([12324670, 12335170, 12345670], days.Single().Value.Select(x => x.Value.Value).Order());
        // A second device over the plain SMP-M protocol on the same Meter reads the relay state
        // the Nero device set. The Nero session is not completed first.
        var second = new SmpmDevice(meter.Runtime, "CE307");
        await Open(meter, second, "PROTO_SMP_M", "PROTO_MAP_SMP_M_CE307_V1");
        Assert.Equal("False", await second.ReadState("ST_DIO_LOADRELAY1"));
        await second.CompleteSession();
    }

    /// <summary>
    /// Two energy kinds read together: each descriptor gets the values of its own packets, the current
    /// energies and every day of the daily ones.
    /// </summary>
    [Fact]
    public async Task A_Nero_device_reads_two_energy_kinds_together_each_with_its_own_values()
    {
        await using var meter = new Meter();
        var device = await Open(meter, new SmpmNeroDevice(meter.Runtime), "PROTO_SMP_M_NERO", "PROTO_MAP_SMP_M_NERO_CE307_V1");
        string[] kinds = ["PHT_WAI", "PHT_WAE"];
        // One descriptor per energy kind, in the same order as kinds, so the assertions pair the
        // values by index.
        var current = kinds.Select(x => Descriptor("DT_CURRENT", x, "TAG_CAT_TARIFF", "T0", PeriodType.Instant)).ToArray();
        var daily = kinds.Select(x => Descriptor("DT_INTEGRAL", x, "TAG_CAT_TARIFF", "T0", PeriodType.Days, 1)).ToArray();

        var now = DateTime.Now;
        var read = await device.ReadMeasurements(current, now, now);
        var days = await device.ReadMeasurements(daily, now.AddDays(-2), now);

        // Each kind must get its own value; the values may not be shared or swapped between the
        // two descriptors.
        Assert.Equal([12345670, 12340], current.Select(x => Value(read, x)));
        // Each descriptor's daily values, sorted. The two kinds give different series for the same
        // days.
        Assert.Equal<double[]>([[12324670, 12335170, 12345670], [11840, 12090, 12340]],
            daily.Select(d => days.Single(x => x.Key == d).Value.Select(x => x.Value.Value).Order().ToArray()));
    }

    [Fact]
    public async Task A_Nero_device_hands_on_its_hour_profile_in_Wh()
    {
        await using var meter = new Meter();
        var device = await Open(meter, new SmpmNeroDevice(meter.Runtime), "PROTO_SMP_M_NERO", "PROTO_MAP_SMP_M_NERO_CE307_V1");
        // Period Minutes with value 60 for the Nero hour profile.
        var profile = Descriptor("DT_INTERVAL", "PHT_WAI", "TAG_CAT_TARIFF", null, PeriodType.Minutes, 60);

        // Local midnight minus four hours is 20:00 yesterday, so the window runs from 18:00 to
        // 20:00.
        var hour = DateTime.Now.Date.AddHours(-4);
        var read = await device.ReadMeasurements([profile], hour.AddHours(-2), hour);

        // Three values for a two-hour window, so both end stamps are included. They are compared
        // in the order returned, not sorted.
        Assert.Equal([440, 440, 440], read.Single().Value.Select(x => x.Value.Value));
    }
}
