using Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;
using Oblatia.Hes.Exchanger.Driver.CE805M.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.BiSync;
using Oblatia.Hes.Exchanger.Drivers.BiSync.CeaProtocol;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_PARAMETERS;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite8b;

namespace Ce805m.Tests;

/// <summary>
/// The BiSync frame (delimiters, length, CRC) and the USPD layer over it (answer code, result code,
/// register data, group requests).
/// </summary>
public class FrameTests
{
    [Fact]
    public void A_frame_is_SYN_SYN_STX_address_length_message_CRC16_ARC_ETX()
    {
        // 0xBB3D is the CRC-16/ARC check value for the nine ASCII digits.
        Assert.Equal(0xBB3D, BiSyncProtocol.Crc16("123456789"u8));

        var frame = BiSyncProtocol.Frame(7, [0x04, 0xAA]);

        // The CRC covers the address, the two length bytes (little-endian) and the message, but
        // not SYN, STX or ETX. It is stored low byte first.
        var crc = BiSyncProtocol.Crc16([7, 2, 0, 0x04, 0xAA]);
        Assert.Equal([0x16, 0x16, 0x02, 7, 2, 0, 0x04, 0xAA, (byte)crc, (byte)(crc >> 8), 0x03], frame);
        Assert.Equal([0x04, 0xAA], BiSyncProtocol.Unframe(frame, out var address));
        Assert.Equal(7, address);
    }

    [Theory]
    [InlineData(new byte[] { 0x16, 0x16, 0x02, 0, 0, 0, 0, 0 })]             // shorter than an empty frame
    [InlineData(new byte[] { 0x16, 0x02, 0x02, 0, 0, 0, 0, 0, 0x03 })]       // no second SYN
    [InlineData(new byte[] { 0x16, 0x16, 0x02, 0, 1, 0, 0, 0, 0, 0x04 })]    // no ETX
    [InlineData(new byte[] { 0x16, 0x16, 0x02, 0, 2, 0, 0, 0, 0, 0x03 })]    // declares 2 bytes, holds 1
    public void A_badly_delimited_or_sized_frame_is_refused(byte[] frame)
    {
        // These fail the delimiter and size checks, which throw InvalidDataException before any
        // CRC check.
        Assert.Throws<InvalidDataException>(() => BiSyncProtocol.Unframe(frame, out _));
    }

    [Fact]
    public void A_frame_whose_data_changed_fails_its_checksum()
    {
        var frame = BiSyncProtocol.Frame(0, [0x84, 0x00, 0x18]);
        // Index 7 is the second message byte (after SYN, SYN, STX, address and two length bytes).
        // Delimiters and length stay valid, so only the CRC fails.
        frame[7] ^= 0x01;

        Assert.Throws<WrongHashException>(() => BiSyncProtocol.Unframe(frame, out _));
    }

    [Fact]
    public void A_command_goes_out_as_its_code_and_data_and_its_answer_is_checked()
    {
        var protocol = new UspdProtocol();
        var read = new CMD_R_REG(new REG_SN());

        // The command goes to address 0 as its code 0x09 followed by register id 0x02.
        Assert.Equal(BiSyncProtocol.Frame(0, [0x09, 0x02]), protocol.buildCommand(read).ToArray());
        // The answer code is the command code with bit 7 set (0x89), and result 0x00 means
        // success. The returned data starts after these two bytes.
        Assert.Equal([0x31, 0x32], protocol.ParseToUspdProtocolLayer(read, Answer(0x89, 0x00, 0x31, 0x32)).ToArray());
        Assert.Throws<WrongCommandException>(() => protocol.ParseToUspdProtocolLayer(read, Answer(0x8A, 0x00)));
        // A nonzero result code becomes an exception carrying that code, shown in hex in the
        // message.
        var refusal = Assert.Throws<InnerUSPDErrorException>(() => protocol.ParseToUspdProtocolLayer(read, Answer(0x89, 0x51)));
        Assert.Equal(BscErr.ER_REG_RO, refusal.ErrorCode);
        Assert.Equal("USPD error code 51 ER_REG_RO", refusal.Message);
    }

    [Fact]
    public void Register_data_follows_the_register_id_or_the_group_header()
    {
        var protocol = new UspdProtocol();

        Assert.Equal([0x41], protocol.GetRegisterData(Answer(0x89, 0x00, 0x02, 0x41), new CMD_R_REG(new REG_SN())).ToArray());
        Assert.Equal([0x41], protocol.GetRegisterData(Answer(0x89, 0x00, 0x04, 0x01, 0x41), new CMD_R_REG(new REG_BUILD(1)), 1).ToArray());
        Assert.Equal([0xAA, 0xBB], protocol.GetRegisterData(Answer(0x89, 0x00, 27, 1, 0, 2, 0, 0xAA, 0xBB),
            new CMD_R_REG(new GroupReadRegister(new CEAR_MWDI_PARS47_GR(), [4]))).ToArray());
        // Register id 0x03 does not match the requested 0x02, so the data is refused.
        Assert.Throws<WrongCommandException>(() => protocol.GetRegisterData(Answer(0x89, 0x00, 0x03, 0x41), new CMD_R_REG(new REG_SN())));
    }

    [Fact]
    public void Group_requests_carry_format_count_and_indexes()
    {
        // The bytes are id 27, format 10, count 2 as little-endian 16 bits, then each index as
        // little-endian 16 bits: 1 becomes 01 00, and 0x0203 becomes 03 02.
        Assert.Equal([27, 10, 2, 0, 1, 0, 3, 2], new GroupReadRegister(new CEAR_MWDI_PARS47_GR(), [1, 0x0203], 10).ToBytes().ToArray());
        var command = new GroupReadCommand([5], new CEAC_R_EXCH_RESULTS_AUDIT());
        Assert.Equal(0x36, command.Id);
        // The request ends with count 1 and index 5, each as little-endian 16 bits.
        Assert.Equal([0x11, 0x3A, 0, 1, 0, 5, 0], command.ToBytes().ToArray());
        var write = new GroupWriteRegister8b<CEAR_ACC_GRPS_PARAMETERS_WRITE>([new(3, new CEAR_ACC_GRPS_PARAMETERS_WRITE(4, false, false, false, false))], 1);
        // The 8b form uses one-byte fields: index 3 comes just before the element's own bytes.
        Assert.Equal([0xB6, 1, 1, 3, .. new CEAR_ACC_GRPS_PARAMETERS_WRITE(4, false, false, false, false).ToBytes().ToArray()], write.ToBytes().ToArray());
    }

    [Fact]
    public void An_unset_date_of_the_ssh_client_leaves_its_other_parameters_read()
    {
        // The port is little-endian: 0x52 + 0x1F*256 = 8018. An all-zero date must read as
        // DateTime.MinValue without failing the other fields.
        byte[] reply = [10, 0, 0, 2, 0x52, 0x1F, .. new byte[73]]; // 10.0.0.2:8018, all else zero

        var answer = new CEAR_SSH_CLIENT_PARAMS_ANSWER(reply).Answer;

        Assert.Equal(("10.0.0.2", 8018, DateTime.MinValue), (answer.IPAddress.ToString(), (int)answer.Port, answer.LogsUploadExpirationDate));
    }

    /// <summary>
    /// Answers are framed at address 1 while commands go to address 0, and the parse still accepts
    /// them.
    /// </summary>
    private static Memory<byte> Answer(params byte[] message) => BiSyncProtocol.Frame(1, message);
}
