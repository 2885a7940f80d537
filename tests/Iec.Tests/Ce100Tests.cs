/*
 * Tests that open a session through Meter.Ce100 to a responder on the loopback interface, then
 * read states and measurements, write the IEC address, sign on with a wrong and then a right
 * password, and run over 7E1, over split replies and against an unknown code. Each test builds its
 * own Meter and disposes it with await using, so the responder, the channel and the device never
 * carry over from one test to the next.
 */
using MeterStandIn;
using Oblatia.Cloud.Primitives.Common.Models;

namespace Iec.Tests;

/// <summary>
/// The CE100 jobs over IEC 62056-21 through its device library, against the meter stand-in.
/// </summary>
public class Ce100Tests
{
    /// <summary>
    /// Joins every runtime log entry into one string, so a failed Assert.True on OpenAsync prints
    /// the whole log as its failure message.
    /// </summary>
    private static string Log(Meter meter) => string.Join("\n", meter.Runtime.Log);

    [Fact]
    public async Task Information_and_current_values_are_read()
    {
        await using var meter = Meter.Ce100();

        Assert.True(await meter.OpenAsync(), Log(meter));
        // Meter.Ce100 uses IecResponder.Ce100 unless a responder is given, so these expected
        // strings are the values that responder holds.
        Assert.Equal("010012345", await meter.Device.ReadState("ST_SERIAL_NUMBER"));
        Assert.Equal("1.03", await meter.Device.ReadState("ST_FIRMWARE"));
        Assert.Equal("3200", await meter.Device.ReadState("ST_METER_CONSTANT_FOR_ACTIVE_ENERGY"));
        // Three descriptors go in one call, with the same instant as window start and end. The
        // assertion below takes the results in request order.
        var read = await meter.Device.ReadMeasurements(
            [new MeasurementDescriptor("DT_CURRENT", "PHT_WAI", new Dictionary<string, string> { ["TAG_CAT_T0"] = "T0" }),
             new MeasurementDescriptor("DT_CURRENT", "PHT_WAI", new Dictionary<string, string> { ["TAG_CAT_T0"] = "T2" }),
             new MeasurementDescriptor("DT_PARAMETERS", "PHT_U", new Dictionary<string, string>())],
            DateTime.UtcNow, DateTime.UtcNow);
        // Each result must hold exactly one timestamped value; Single fails the test on none or
        // several.
        Assert.Equal([12345678d, 4345678d, 230.1], read.Select(x => x.Value.Single().Value.Value));
    }

    [Fact]
    public async Task The_written_iec_address_is_read_back_and_answers_the_next_sign_on()
    {
        await using (var meter = Meter.Ce100())
        {
            Assert.True(await meter.OpenAsync(), Log(meter));
            Assert.True(await meter.Device.WriteState("FUNC_SET_ADDRESS_IEC62056_21", "7654321"));
            Assert.Equal("7654321", await meter.Device.ReadState("ST_ADDRESS_IEC62056_21"));
            // The session ends before the config change. The next OpenAsync keeps the already open
            // channel and creates a new device.
            await meter.Device.CompleteSession();

            // The new device reads this setting at Init, so the second sign-on goes to the address
            // written above, and its success shows the responder now answers there.
            meter.Config.ProtocolConfig["IEC_ADDRESS_DEVICE"] = "7654321";
            Assert.True(await meter.OpenAsync(), Log(meter));
        }
    }

    [Theory]
    [InlineData("True")]
    [InlineData("False")]
    public async Task A_wrong_password_is_refused_and_the_right_one_opens(string hashed)
    {
        // The client password differs from the one the responder accepts, which the later switch
        // to 1231231 shows.
        await using var meter = Meter.Ce100(password: "1231232");
        // The theory runs with hashed passwords both on and off, so the refusal and the later
        // sign-on are checked in each mode.
        meter.Config.ProtocolConfig["IEC_USE_HASH_PASSWORD"] = hashed;

        Assert.False(await meter.OpenAsync());
        // A refused password makes OpenAsync return false rather than throw, and it leaves this
        // message in the log.
        Assert.Contains(meter.Runtime.Log, x => x.Message.Contains("refused the password"));

        // Only the password changes. The same Meter reopens over the channel left from the refused
        // attempt.
        meter.Config.ProtocolConfig["IEC_PASSWORD_DEVICE"] = "1231231";
        Assert.True(await meter.OpenAsync(), Log(meter));
    }

    [Fact]
    public async Task A_meter_at_another_address_stays_silent()
    {
        await using var meter = Meter.Ce100(address: "1111111");

        // With no reply from that address, OpenAsync throws instead of returning false.
        // ThrowsAnyAsync accepts any exception type, and the wait is bounded by the 3-second
        // answer timeout that Meter.Ce100 sets.
        await Assert.ThrowsAnyAsync<Exception>(meter.OpenAsync);
    }

    [Fact]
    public async Task Over_7E1_the_frames_keep_even_parity()
    {
        await using var meter = Meter.Ce100();
        // This must be set before OpenAsync, since the channel is created from ChannelConfig only
        // once per Meter.
        meter.Config.ChannelConfig["CHAN_TYPE_TCP_OP_USE_7E1"] = "True";

        Assert.True(await meter.OpenAsync(), Log(meter));
        Assert.Equal("010012345", await meter.Device.ReadState("ST_SERIAL_NUMBER"));
    }

    [Fact]
    public async Task A_reply_that_comes_in_two_pieces_is_read_whole()
    {
        // SplitReplies wraps the default responder so that every reply arrives as two writes 300
        // ms apart; the reads must still get the whole reply.
        await using var meter = Meter.Ce100(responder: new SplitReplies(IecResponder.Ce100()));

        Assert.True(await meter.OpenAsync(), Log(meter));
        Assert.Equal("010012345", await meter.Device.ReadState("ST_SERIAL_NUMBER"));
    }

    [Fact]
    public async Task After_the_session_ends_a_read_goes_addressed_without_one()
    {
        await using var meter = Meter.Ce100();

        Assert.True(await meter.OpenAsync(), Log(meter));
        // The read below runs after CompleteSession, and the test expects it still to return the
        // firmware.
        await meter.Device.CompleteSession();
        Assert.Equal("1.03", await meter.Device.ReadState("ST_FIRMWARE"));
    }

    [Fact]
    public async Task A_code_the_meter_does_not_know_fails_the_read()
    {
        // A table with only two codes: the serial number comes back as the C.1.0 entry, and the
        // firmware code is missing from the table.
        var table = new Dictionary<string, string> { ["0.0.0"] = "1", ["C.1.0"] = "5" };
        await using var meter = Meter.Ce100(address: "1", responder: new IecResponder("OBL5CE100", "1231231", "0.0.0", null, table));

        Assert.True(await meter.OpenAsync(), Log(meter));
        Assert.Equal("5", await meter.Device.ReadState("ST_SERIAL_NUMBER"));
        // A code the responder lacks fails the read with an exception, not with a null or empty
        // value.
        await Assert.ThrowsAnyAsync<Exception>(() => meter.Device.ReadState("ST_FIRMWARE"));
    }
}
