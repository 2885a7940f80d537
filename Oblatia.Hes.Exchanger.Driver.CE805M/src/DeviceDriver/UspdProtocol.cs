using Oblatia.Hes.Exchanger.Driver.CE805M.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.BiSync;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite8b;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.DeviceDriver;

/// <summary>
/// The USPD application layer over BiSync frames. A request is the command's code and its payload;
/// the answer is the code with bit 7 set, the result code (<see cref="BscErr"/>) and the answer's
/// payload. A register command's answer payload starts with the register id (a group register:
/// the id, the element count (2) and the record length (2)).
/// </summary>
public class UspdProtocol
{
    public const byte AnswerFlag = 0x80;

    public Memory<byte> buildCommand(CommandAbstract command)
    {
        var payload = command.ToBytes().Span;
        var apdu = new byte[1 + payload.Length];
        apdu[0] = command.Id;
        payload.CopyTo(apdu.AsSpan(1));
        return BiSyncProtocol.Frame(BiSyncProtocol.AnyUnit, apdu);
    }

    /// <summary>
    /// The answer's payload to the command. An answer to another command is
    /// <see cref="WrongCommandException"/>; a refusal is <see cref="InnerUSPDErrorException"/>.
    /// </summary>
    public Memory<byte> ParseToUspdProtocolLayer(CommandAbstract command, Memory<byte> response)
    {
        var apdu = BiSyncProtocol.Unframe(response.Span, out _);
        if (apdu.Length < 2)
            throw new InvalidDataException($"USPD answer too short: {apdu.Length} bytes");
        if (apdu[0] != (byte)(command.Id | AnswerFlag))
            throw new WrongCommandException($"Answer {apdu[0]:X2} to command {command.Id:X2}");
        if (apdu[1] != (byte)BscErr.ER_OK)
            throw new InnerUSPDErrorException((BscErr)apdu[1]);
        return apdu.AsMemory(2);
    }

    /// <summary>
    /// The data of a register in the answer: the payload less the register id (a group register:
    /// less its group header) and less index more bytes that the request selected (e.g. the
    /// application of REG_BUILD). For a command without a register it is the payload less 1 + index
    /// bytes, so index -1 gives the whole payload.
    /// </summary>
    public Memory<byte> GetRegisterData(Memory<byte> response, CommandAbstract command, int index = 0)
    {
        var data = ParseToUspdProtocolLayer(command, response);
        var register = command switch
        {
            CMD_R_REG read => read.register,
            CMD_W_REG write => write.Register,
            GroupReadCommand group => group.Register,
            _ => null
        };
        var header = register is GroupReadRegister || (register != null && IsGroupWrite(register)) ? GroupReadRegister.AnswerHeaderSize : 1;
        if (register != null && (data.Length == 0 || data.Span[0] != register.RegisterId))
            throw new WrongCommandException($"Answer for register {(data.Length == 0 ? "none" : data.Span[0].ToString())} to register {register.RegisterId}");
        if (header + index > data.Length)
            throw new InvalidDataException($"USPD answer too short: {data.Length} bytes");
        return data[(header + index)..];
    }

    private static bool IsGroupWrite(RegisterAbstract register)
    {
        var type = register.GetType();
        return type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(GroupWriteRegister<>)
                                      || type.GetGenericTypeDefinition() == typeof(GroupWriteRegister8b<>));
    }
}
