/*
 * Checks CcoProtocolHandler's frame building and reply parsing against byte arrays assembled by
 * hand. Requests come from BuildFullFrame and are compared byte by byte. Replies are built by
 * Reply: an uplink control byte, a zeroed R field, then AFN, DT1, DT2 and data. They go to
 * ParseResponse together with the command that asked for them. Malformed-reply cases corrupt one
 * byte of such a frame and expect an InvalidDataException whose message ends with the fault's
 * name.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.WriteCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Handlers;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;

namespace Cco.Tests;

/// <summary>
/// The CCO 376.2 frame rules: layout, length, checksum, DT1/DT2 coding of Fn, sequence numbers,
/// and the replies the frame layer refuses.
/// </summary>
public class FrameTests
{
    [Fact]
    public void A_request_frame_carries_length_control_R_field_AFN_DT_and_checksum()
    {
        var handler = new CcoProtocolHandler();
        // The handler numbers frames across calls, so this ping takes the first number and the
        // frame under test carries sequence 1 in its R field.
        handler.BuildFullFrame(new PingTestCommand());

        var frame = handler.BuildFullFrame(new GetMasterNodeAddressCommand());

        // 68 | L=15 | C: downlink, initiating, way 3 | R, sequence 1 | AFN 03 | F4: DT1 08 DT2 00 | CS | 16
        byte[] body = [0x43, 0, 0, 0, 0, 0, 0x01, 0x03, 0x08, 0x00];
        // The length counts the whole frame, 1 start + 2 length + 10 body + 1 checksum + 1 end =
        // 15. The checksum is the low byte of the body sum, 0x43+0x01+0x03+0x08 = 0x4F.
        Assert.Equal([0x68, 15, 0, .. body, (byte)body.Sum(b => b), 0x16], frame);
    }

    [Theory]
    [InlineData(1, 0x01, 0)]   // F1 (version)
    [InlineData(104, 0x80, 12)] // F104 (node versions)
    [InlineData(131, 0x04, 16)] // F131 (HPLC whitelist)
    public void Fn_is_one_bit_of_DT1_in_the_block_DT2(int fn, byte dt1, byte dt2)
    {
        // The cast gives the switch arms a common type.
        var command = fn switch
        {
            1 => (Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands.CcoCommand)new GetVersionCommand(),
            104 => new GetStaInfoCommand(),
            _ => new GetWhitelistFeatureCommandHPLC()
        };

        var frame = new CcoProtocolHandler().BuildFullFrame(command);

        // In a frame without addresses, AFN sits at 10, after 68, two length bytes, control and
        // six R bytes. Fn = DT2*8 + bit+1; for example F104 gives 103/8 = 12 and bit 103%8 = 7,
        // which is 0x80.
        Assert.Equal((dt1, dt2), (frame[11], frame[12]));
    }

    [Fact]
    public void A_command_to_a_node_sets_the_module_flag_and_carries_both_addresses()
    {
        // The first element gives the first address, 202400000001, and the second gives 12.
        var frame = new CcoProtocolHandler().BuildFullFrame(new PingEchoCommand("[\"202400000001\",\"12\",\"A0B1\"]"));

        Assert.Equal(0x04, frame[4] & 0x04);
        // Addresses go in BCD, lowest digit pair first, padded with zeros to six bytes each. That
        // makes 202400000001 into 01 00 00 00 24 20 and 12 into 12 00 00 00 00 00.
        Assert.Equal([0x01, 0x00, 0x00, 0x00, 0x24, 0x20, 0x12, 0, 0, 0, 0, 0], frame[10..22]);
        // The 12 address bytes push AFN from 10 to 22. F19 is block 2, bit 18%8 = 2, so 0x04 0x02.
        Assert.Equal([0x05, 0x04, 0x02, 0x02, 0x00, 0xA0, 0xB1], frame[22..29]); // AFN 05, F19, length 2, data
        Assert.Equal(frame.Length, frame[1] | (frame[2] << 8));
    }

    [Fact]
    public void A_reply_is_parsed_by_its_command_and_a_deny_is_no_success()
    {
        var handler = new CcoProtocolHandler();

        var address = handler.ParseResponse(new GetMasterNodeAddressCommand(), Reply(0x03, 0x08, 0, [0x01, 0, 0, 0, 0x24, 0x20]));
        // AFN 00 with DT1 0x02 is F2, a deny whose single data byte is the error status.
        var deny = handler.ParseResponse(new SetNetPanIdCommand(1), Reply(0x00, 0x02, 0, [(byte)ErrorStatus.CCOBusy]));

        Assert.True(address.IsSuccess);
        Assert.Equal("202400000001", Assert.IsType<MasterNodeAddressResponse>(address.Data).Address);
        Assert.False(deny.IsSuccess);
        Assert.Equal(ErrorStatus.CCOBusy, Assert.IsType<DenyResponse>(deny.Data).ErrorStatus);
        // A deny carries both the decoded status and an error.
        Assert.NotNull(deny.Error);
    }

    [Theory]
    [InlineData("version")]
    [InlineData("re-registration timeout")]
    [InlineData("slave node count")]
    [InlineData("route running status")]
    public void A_deny_to_a_query_is_no_success(string query)
    {
        Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands.CcoCommand command = query switch
        {
            "version" => new GetVersionCommand(),
            "re-registration timeout" => new GetReRegistrationTimeoutCommand(),
            "slave node count" => new GetSlaveNodeCountCommand(),
            _ => new GetRouteRunningStatusCommand()
        };

        // The same deny frame is recognised whichever query sent the request.
        var deny = new CcoProtocolHandler().ParseResponse(command, Reply(0x00, 0x02, 0, [(byte)ErrorStatus.CCOBusy]));

        Assert.False(deny.IsSuccess);
        Assert.Equal(ErrorStatus.CCOBusy, Assert.IsType<DenyResponse>(deny.Data).ErrorStatus);
    }

    [Theory]
    [InlineData("checksum")]
    [InlineData("length")]
    [InlineData("end")]
    [InlineData("direction")]
    public void A_malformed_reply_is_refused(string fault)
    {
        var frame = Reply(0x03, 0x08, 0, [0x01, 0, 0, 0, 0x24, 0x20]);
        switch (fault)
        {
            case "checksum": frame[^2]++; break;
            case "length": frame[1]++; break;
            case "end": frame[^1] = 0x17; break;
            // Clearing bit 7 turns control 0x83 into 0x03, and the body sum drops by 0x80. Taking
            // 0x80 off the checksum keeps it valid, so only the direction is wrong.
            case "direction": frame[3] &= 0x7F; frame[^2] -= 0x80; break;
        }

        var error = Assert.Throws<InvalidDataException>(() => new CcoProtocolHandler().ParseResponse(new GetMasterNodeAddressCommand(), frame));
        // The handler's message names the fault as its last word.
        Assert.EndsWith(fault, error.Message);
    }

    /// <summary>An uplink reply frame without address field.</summary>
    private static byte[] Reply(byte afn, byte dt1, byte dt2, byte[] data)
    {
        byte[] body = [0x83, 0, 0, 0, 0, 0, 0, afn, dt1, dt2, .. data];
        // The 5 covers start byte, two length bytes, checksum and end byte. With 6 data bytes the
        // body is 16 and the length 21.
        int length = body.Length + 5;
        return [0x68, (byte)length, (byte)(length >> 8), .. body, (byte)body.Sum(b => b), 0x16];
    }
}
