/*
 * Tests that drive the device from Meter.Ce901 against IecResponder.Ce901: map detection, general
 * reads, writes applied through FUNC_WRITE_APPLY, a resend when the message delay uses up the
 * reply time, split replies and a refused password. The address, password and duration states are
 * read or written only after FUNC_LOGIN_TO_SESSION has been invoked.
 */
using MeterStandIn;

namespace Iec.Tests;

/// <summary>
/// The CE901 jobs over the IEC text protocol through its device library, against the meter stand-in.
/// </summary>
public class Ce901Tests
{
    /// <summary>
    /// Joins the runtime log so that a failed OpenAsync shows every logged line as its assertion
    /// message.
    /// </summary>
    private static string Log(Meter meter) => string.Join("\n", meter.Runtime.Log);

    [Fact]
    public async Task The_device_version_is_detected()
    {
        await using var meter = Meter.Ce901();

        // InitAsync alone, without StartSession, so detection runs on a device that is initialized
        // but has no open session.
        await meter.InitAsync();
        // The detected map must equal the ST_DEVICE_MODEL value that General_values_are_read gets.
        // The session is completed after detection.
        Assert.Equal("EMR5CE9012.1", await meter.Device.TryDetectMap(meter.Config, null!, null!));
        await meter.Device.CompleteSession();
    }

    [Fact]
    public async Task General_values_are_read()
    {
        await using var meter = Meter.Ce901();

        Assert.True(await meter.OpenAsync(), Log(meter));
        Assert.Equal("901000123", await meter.Device.ReadState("ST_SERIAL_NUMBER"));
        Assert.Equal("EMR5CE9012.1", await meter.Device.ReadState("ST_DEVICE_MODEL"));
        // Invoke calls the exported delegate the way the session does. The four states below are
        // read only after this login.
        await meter.Invoke("FUNC_LOGIN_TO_SESSION");
        string?[] values = [
            await meter.Device.ReadState("ST_CONNECTED_METER_ADDRESS"), await meter.Device.ReadState("ST_CONNECTED_METER_PASSWORD"),
            await meter.Device.ReadState("ST_DURATION_OF_DEVICE_OPERATION"), await meter.Device.ReadState("ST_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT")];
        // The values are compared as strings, so the leading zeros of the address must survive the
        // read.
        Assert.Equal(["000012345", "111111", "300", "30"], values);
    }

    [Fact]
    public async Task Written_general_values_are_applied_and_read_back()
    {
        await using var meter = Meter.Ce901();

        Assert.True(await meter.OpenAsync(), Log(meter));
        await meter.Invoke("FUNC_LOGIN_TO_SESSION");
        // Both writes come before FUNC_WRITE_APPLY, and the reads after it check that each value
        // took effect.
        Assert.True(await meter.Device.WriteState("ST_CONNECTED_METER_ADDRESS", "000054321"));
        Assert.True(await meter.Device.WriteState("ST_DURATION_OF_DEVICE_OPERATION", "600"));
        await meter.Invoke("FUNC_WRITE_APPLY");
        Assert.Equal("000054321", await meter.Device.ReadState("ST_CONNECTED_METER_ADDRESS"));
        Assert.Equal("600", await meter.Device.ReadState("ST_DURATION_OF_DEVICE_OPERATION"));
    }

    [Fact]
    public async Task A_reply_time_spent_in_the_message_delay_is_retried_not_taken_for_a_cancel()
    {
        await using var meter = Meter.Ce901();
        // A 1500 ms message delay with one resend allowed. The open must fail with an ordinary
        // error, not a cancellation, after trying twice.
        meter.Config.ProtocolConfig["IEC_MESSAGE_DELAY"] = "1500";
        meter.Config.ProtocolConfig["IEC_RESEND_COUNT"] = "1";

        var error = await Assert.ThrowsAnyAsync<Exception>(meter.OpenAsync);

        Assert.IsNotAssignableFrom<OperationCanceledException>(error);
        // Two log lines that end with the thrown message show that the first try and the single
        // resend from IEC_RESEND_COUNT failed the same way.
        Assert.Equal(2, meter.Runtime.Log.Count(x => x.Message.EndsWith(": " + error.Message))); // both attempts
    }

    [Fact]
    public async Task A_reply_that_comes_in_two_pieces_is_read_whole()
    {
        // The same split-reply wrapper as in the CE100 test, here around IecResponder.Ce901.
        await using var meter = Meter.Ce901(responder: new SplitReplies(IecResponder.Ce901()));

        Assert.True(await meter.OpenAsync(), Log(meter));
        Assert.Equal("901000123", await meter.Device.ReadState("ST_SERIAL_NUMBER"));
    }

    [Fact]
    public async Task A_wrong_password_is_refused()
    {
        // 654321 differs from the default 123456 of Meter.Ce901. Here the open throws, and the log
        // records a NAK.
        await using var meter = Meter.Ce901(password: "654321");

        await Assert.ThrowsAnyAsync<Exception>(meter.OpenAsync);
        Assert.Contains(meter.Runtime.Log, x => x.Message.Contains("NAK"));
    }
}
