/*
 * Tests whole meter sessions for each DLMS meter type. Each test builds a Meter for one type and
 * first sets what the association depends on: protocol settings in Config.ProtocolConfig, or the
 * responder's objects, sizes and files. It then calls OpenAsync, reads or writes device states,
 * invokes exported functions, and reads measurements, events or the tariff schedule. When an open
 * or write fails, Errors gives the assertion the driver's warnings and errors, so the failure
 * shows its cause.
 */
using System.Globalization;
using System.Text;
using Oblatia.Cloud.Primitives.Common.Enums;
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Core;
using Messages = Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties.Resources;

namespace Dlms.Tests;

/// <summary>
/// Sessions of the DLMS meter types through their driver libraries, the DLMS protocol and the TCP channel.
/// </summary>
public class SessionTests
{
    /// <summary>
    /// Each key of Meter.Types becomes one theory case, so a newly registered type is tested
    /// without editing this class.
    /// </summary>
    public static TheoryData<string> Types => new(Meter.Types.Keys);

    [Theory]
    [MemberData(nameof(Types))]
    public async Task Session_ReadsClockAndSerial_WritesTimeZoneBack(string type)
    {
        // The await using disposes the meter when the test ends, even when an assertion throws.
        await using var meter = new Meter(type);

        // Errors is passed as the message, so a failed open reports the logged warnings and
        // errors.
        Assert.True(await meter.OpenAsync(), Errors(meter));

        // The clock comes back as text in the current culture and is parsed with the same culture.
        var clock = DateTimeOffset.Parse((await meter.Device.ReadState("ST_DEVICE_TIME"))!, CultureInfo.CurrentCulture);
        // The meter clock must be within one minute of local time, in either direction.
        Assert.InRange((clock.DateTime - DateTime.Now).TotalMinutes, -1, 1);
        // The expected serial is characters 2 to 4 of the type name plus "000001": for "CE308"
        // this gives "308000001".
        Assert.Equal(type[2..5] + "000001", await meter.Device.ReadState("ST_SERIAL_NUMBER"));

        // Writing the offset and then reading it back proves the write reached the meter, not just
        // a cached value.
        Assert.True(await meter.Device.WriteState("ST_DEVICE_TIME_OFFSET", "120"));
        Assert.Equal("120", await meter.Device.ReadState("ST_DEVICE_TIME_OFFSET"));
    }

    /// <summary>
    /// Each case sets the secret that its authentication checks to a value the meter rejects, and
    /// expects that authentication's own error text.
    /// </summary>
    [Theory]
    [InlineData("High", "DLMS_PASSWORD", "0000000000000000", nameof(Messages.Log_SessionOpenErrorLoginIncorrect))]
    [InlineData("HighGMAC", "DLMS_ENCRYPTION_KEY", "00000000000000000000000000000000", nameof(Messages.Log_SessionOpenErrorAuthSettingsIncorrect))]
    public async Task WrongSecret_FailsAssociation(string authentication, string setting, string value, string error)
    {
        await using var meter = new Meter("CE308");
        // The settings must be changed before OpenAsync, because they are used when the
        // association is made.
        meter.Config.ProtocolConfig["DLMS_AUTHENTICATION"] = authentication;
        meter.Config.ProtocolConfig[setting] = value;

        Assert.False(await meter.OpenAsync());
        // nameof gives the resource key, and GetString turns it into the text for the current UI
        // culture, which the logged message must match exactly.
        Assert.Contains(meter.Runtime.Log, x => x.Level == CeLogLevel.Error && x.Message == Messages.ResourceManager.GetString(error));
    }

    /// <summary>A configuration without the authentication takes the library's default (High).</summary>
    [Fact]
    public async Task MissingAuthentication_OpensWithTheDefault()
    {
        await using var meter = new Meter("CE308");
        // With the key removed, OpenAsync must still succeed.
        meter.Config.ProtocolConfig.Remove("DLMS_AUTHENTICATION");

        Assert.True(await meter.OpenAsync(), Errors(meter));
    }

    [Fact]
    public async Task Commands_SetTimeAndSwitchLoadRelay()
    {
        await using var meter = new Meter("CE308");
        Assert.True(await meter.OpenAsync(), Errors(meter));

        // The set time is fixed, so the clock read next can be compared against a known value.
        await Invoke(meter, "FUNC_SET_TIME", new DateTime(2024, 5, 6, 7, 8, 9));
        var clock = DateTimeOffset.Parse((await meter.Device.ReadState("ST_DEVICE_TIME"))!, CultureInfo.CurrentCulture);
        // The clock may have moved on since it was set, so 0 to 10 seconds later is accepted; a
        // clock earlier than the set time fails.
        Assert.InRange((clock.DateTime - new DateTime(2024, 5, 6, 7, 8, 9)).TotalSeconds, 0, 10);

        // After each relay command the relay state is read back, and it comes as the text "False"
        // or "True".
        await Invoke(meter, "FUNC_RELAY_TURN_OFF", "ST_DIO_LOADRELAY1");
        Assert.Equal("False", await meter.Device.ReadState("ST_DIO_LOADRELAY1"));
        await Invoke(meter, "FUNC_RELAY_TURN_ON", "ST_DIO_LOADRELAY1");
        Assert.Equal("True", await meter.Device.ReadState("ST_DIO_LOADRELAY1"));
    }

    /// <summary>The SPODES version (an octet string) is read as its text (in JSON, as this driver's table of states gives them).</summary>
    [Fact]
    public async Task SpodesVersion_ReadAsText()
    {
        await using var meter = new Meter("CE207");
        Assert.True(await meter.OpenAsync(), Errors(meter));

        // ReadState returns the version as a JSON string, which is deserialized before it is
        // compared with "4.0".
        Assert.Equal("4.0", System.Text.Json.JsonSerializer.Deserialize<string>((await meter.Device.ReadState("ST_SPODES_SPECIFICATION_VERSION"))!));
    }

    [Fact]
    public async Task CurrentEnergies_ReadByTariff()
    {
        await using var meter = new Meter("CE308");
        Assert.True(await meter.OpenAsync(), Errors(meter));

        // Two instant descriptors, for tariffs T0 and T2, are read over a window that starts and
        // ends now.
        var result = await meter.Device.ReadMeasurements(
            new[] { "T0", "T2" }.Select(t => new MeasurementDescriptor("DT_CURRENT", "PHT_WAE", new Dictionary<string, string> { ["TAG_CAT_TARIFF"] = t }, PeriodType.Instant)),
            DateTime.UtcNow, DateTime.UtcNow);

        // The results follow the order of the descriptors, and each must hold exactly one value.
        Assert.Equal([212345.0, 202000.0], result.Select(x => x.Value.Single().Value.Value));
    }

    /// <summary>Current values are stamped with the meter's clock in the zone its clock states, so with the real time in any zone.</summary>
    [Fact]
    public async Task CurrentEnergies_StampedWithTheRealTime_InTheMetersZone()
    {
        await using var meter = new Meter("CE308");
        Assert.True(await meter.OpenAsync(), Errors(meter));
        // The meter's zone offset is set to 300 before the read, so the timestamp has to come out
        // right despite a zone unlike the host's.
        Assert.True(await meter.Device.WriteState("ST_DEVICE_TIME_OFFSET", "300"));

        var result = await meter.Device.ReadMeasurements(
            [new MeasurementDescriptor("DT_CURRENT", "PHT_WAE", new Dictionary<string, string> { ["TAG_CAT_TARIFF"] = "T0" }, PeriodType.Instant)],
            DateTime.UtcNow, DateTime.UtcNow);

        // The stamp must be within a minute of the real current time, whatever offset the meter
        // reports.
        Assert.InRange((result.Single().Value.Single().Timestamp - DateTimeOffset.Now).TotalMinutes, -1, 1);
    }

    /// <summary>
    /// Replies longer than the meter's PDU come in blocks and HDLC segments; each part is taken as it
    /// comes, with one try per exchange.
    /// </summary>
    [Fact]
    public async Task Journal_ReadInBlocksAndSegments()
    {
        await using var meter = new Meter("CE207");
        // A 40-byte PDU and a 32-byte information field force the journal reply into several
        // blocks and HDLC segments.
        meter.Responder.MaxPduSize = 40;
        meter.Responder.MaxInfoLength = 32;
        // With one resend allowed, any segment that is not taken in order makes the read fail.
        meter.Config.ProtocolConfig["DLMS_RESEND_COUNT"] = "1";
        Assert.True(await meter.OpenAsync(), Errors(meter));

        // A ten-day window is read, ending now.
        var events = await meter.Device.ReadEvents("ET_SPODES_0.0.99.98.0.255", DateTime.UtcNow.AddDays(-10), DateTime.UtcNow);

        // The three records must keep their order, with parameters "1", "2" and "3".
        Assert.Equal(["1", "2", "3"], events.Select(x => x.Value.EventParameters["EP_SPODES_0.0.96.11.0.255"]));
    }

    /// <summary>Of two seasons begun already, today's tariff schedule is the later one's.</summary>
    [Fact]
    public async Task CurrentTariffSchedule_TakesTheLatestSeasonBegun()
    {
        await using var meter = new Meter("CE308");
        // Season builds a season entry: a name, a start and a week name. Day builds a day profile
        // with one switch at midnight, to the given tariff.
        Gurux.DLMS.GXStructure Season(string name, DateTime start, string week) => new() { Encoding.ASCII.GetBytes(name), new Gurux.DLMS.GXDateTime(start), Encoding.ASCII.GetBytes(week) };
        Gurux.DLMS.GXStructure Day(byte id, ushort tariff) => new() { id, new Gurux.DLMS.GXArray { new Gurux.DLMS.GXStructure { new Gurux.DLMS.GXTime(0, 0, 0, 0), new byte[] { 0, 0, 10, 0, 100, 255 }, tariff } } };
        // The activity calendar's attributes 3, 4 and 5 hold the season, week and day profiles,
        // and they must be set before OpenAsync.
        var calendar = meter.Responder.Objects.Find("0.0.13.0.0.255");
        // S1 began a year ago and S2 begins today, so both have begun. The later one, S2, applies:
        // W2, then day 2, then tariff 3.
        calendar.Set(3, new Gurux.DLMS.GXArray { Season("S1", DateTime.Today.AddYears(-1), "W1"), Season("S2", DateTime.Today, "W2") });
        calendar.Set(4, new Gurux.DLMS.GXArray
        {
            new Gurux.DLMS.GXStructure { Encoding.ASCII.GetBytes("W1"), (byte)1, (byte)1, (byte)1, (byte)1, (byte)1, (byte)1, (byte)1 },
            new Gurux.DLMS.GXStructure { Encoding.ASCII.GetBytes("W2"), (byte)2, (byte)2, (byte)2, (byte)2, (byte)2, (byte)2, (byte)2 },
        });
        calendar.Set(5, new Gurux.DLMS.GXArray { Day(1, 1), Day(2, 3) });
        Assert.True(await meter.OpenAsync(), Errors(meter));

        var schedule = await meter.Device.ReadState("ST_ACTIVE_SHEDULE_STATE");

        // Only T3 may appear among the current schedule's keys.
        Assert.Equal(["T3"], System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, System.Text.Json.JsonElement>>(schedule!)!["TariffsScheduleCurrent"].EnumerateObject().Select(x => x.Name));
    }

    /// <summary>Before this year's start of a yearly season, the season begun last year holds.</summary>
    [Fact]
    public async Task CurrentTariffSchedule_BeforeTheYearlyStart_TakesLastYearsSeason()
    {
        await using var meter = new Meter("CE308");
        // Every skip flag except month and day is set. The start therefore repeats each year on
        // tomorrow's date, and this year's start has not come yet.
        var start = new Gurux.DLMS.GXDateTime(DateTime.Today.AddDays(1)) { Skip = Gurux.DLMS.Enums.DateTimeSkips.Year | Gurux.DLMS.Enums.DateTimeSkips.Hour | Gurux.DLMS.Enums.DateTimeSkips.Minute | Gurux.DLMS.Enums.DateTimeSkips.Second | Gurux.DLMS.Enums.DateTimeSkips.Ms | Gurux.DLMS.Enums.DateTimeSkips.DayOfWeek | Gurux.DLMS.Enums.DateTimeSkips.Deviation | Gurux.DLMS.Enums.DateTimeSkips.Status };
        meter.Responder.Objects.Find("0.0.13.0.0.255").Set(3, new Gurux.DLMS.GXArray { new Gurux.DLMS.GXStructure { Encoding.ASCII.GetBytes("S1"), start, Encoding.ASCII.GetBytes("W1") } });
        Assert.True(await meter.OpenAsync(), Errors(meter));

        var schedule = await meter.Device.ReadState("ST_ACTIVE_SHEDULE_STATE");

        // Last year's S1 holds, and its tariffs T1 and T2 come from the day profile the responder
        // already has.
        Assert.Equal(["T1", "T2"], System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, System.Text.Json.JsonElement>>(schedule!)!["TariffsScheduleCurrent"].EnumerateObject().Select(x => x.Name));
    }

    /// <summary>A tariff repeated in the day profile keeps its hours from its first entry on; the tariff before it ends there.</summary>
    [Fact]
    public async Task CurrentTariffSchedule_RepeatedTariff_KeepsItsHours()
    {
        await using var meter = new Meter("CE308");
        Gurux.DLMS.GXStructure Switch(int hour, ushort tariff) => new() { new Gurux.DLMS.GXTime(hour, 0, 0, 0), new byte[] { 0, 0, 10, 0, 100, 255 }, tariff };
        // The switches are at 0, 7, 12 and 23 hours. Each interval ends at the next switch, and
        // the last one runs to 24:00.
        meter.Responder.Objects.Find("0.0.13.0.0.255").Set(5, new Gurux.DLMS.GXArray { new Gurux.DLMS.GXStructure { (byte)1, new Gurux.DLMS.GXArray { Switch(0, 1), Switch(7, 2), Switch(12, 2), Switch(23, 1) } } });
        Assert.True(await meter.OpenAsync(), Errors(meter));

        var schedule = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, System.Text.Json.JsonElement>>((await meter.Device.ReadState("ST_ACTIVE_SHEDULE_STATE"))!)!["TariffsScheduleCurrent"];

        // T1 has two intervals, 0–7 and 23–24.
        Assert.Equal("00:00:00 - 07:00:00,23:00:00 - 24:00", schedule.GetProperty("T1").GetString());
        // The repeated T2 at 12:00 gives two touching intervals, 7–12 and 12–23, instead of one
        // merged interval.
        Assert.Equal("07:00:00 - 12:00:00,12:00:00 - 23:00:00", schedule.GetProperty("T2").GetString());
    }

    /// <summary>A firmware newer than 14.12 in its major part takes the monitoring interval whatever its minor part.</summary>
    [Fact]
    public async Task MonitoringInterval_NewerMajorFirmware_Written()
    {
        await using var meter = new Meter("CE210");
        // The firmware version is written as an octet string. Its major part, 15, is above 14.
        meter.Responder.Objects.Find("0.0.96.1.8.255").Set(2, "15.5.2101.1.0.0", Gurux.DLMS.Enums.DataType.OctetString);
        // Its association objects are the stand-in's own firmware's, placed where the driver keeps those it reads.
        var objects = Path.Combine(meter.Runtime.LibFilesDir, "Oblatia.Hes.Exchanger.Drivers.CE210", "PROTO_MAP_SPODES_CE210_V15.5.2101.1_OBJECTS.xml");
        // File.Copy does not create folders, so the target folder is created first.
        Directory.CreateDirectory(Path.GetDirectoryName(objects)!);
        // The existing V11.1 objects file is copied under the V15.5 name. Overwriting lets
        // repeated runs succeed.
        File.Copy(Path.Combine(Meter.Metadata("RepositoryRoot"), "Oblatia.Hes.Exchanger.Drivers.CE210/src/Map/Versions/PROTO_MAP_SPODES_CE210_V11.1.2101.1_OBJECTS.xml"), objects, true);
        Assert.True(await meter.OpenAsync(), Errors(meter));

        // Errors is attached here too, so a rejected write shows the logged cause.
        Assert.True(await meter.Device.WriteState("ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL", "20"), Errors(meter));
        Assert.Equal("20", await meter.Device.ReadState("ST_POWER_QUALITY_INDICATOR_METER_MONITORING_INTERVAL"));
    }

    /// <summary>
    /// The export is looked up by name and called with one argument. The result is cast to Task, so
    /// a missing name or a delegate that does not return a Task throws.
    /// </summary>
    private static Task Invoke(Meter meter, string function, object argument) => (Task)meter.Device.Exports[function].DynamicInvoke(argument)!;

    /// <summary>
    /// Only entries at Warning level or higher are joined with new lines. With no such entries the
    /// result is an empty string.
    /// </summary>
    private static string Errors(Meter meter) =>
        string.Join(Environment.NewLine, meter.Runtime.Log.Where(x => x.Level >= CeLogLevel.Warning).Select(x => x.Message));
}
