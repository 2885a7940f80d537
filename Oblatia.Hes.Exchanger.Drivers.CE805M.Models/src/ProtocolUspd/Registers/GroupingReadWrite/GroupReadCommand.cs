using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers.GroupingReadWrite;

/// <summary>
/// Runs a command for several elements in one request: the command's code, its own payload, then
/// <code>format | count (2) | index (2) x count</code> as in <see cref="GroupReadRegister"/>. The answer
/// echoes the command's payload, then the count (2) and the record length (2) and the records.
/// Given a register instead of a command, it is a CMD_R_REG of that register for the elements.
/// </summary>
public class GroupReadCommand : CommandAbstract
{
    private readonly byte[] _bytes;

    public GroupReadCommand(ushort[] indexes, CommandAbstract command, byte format = 0)
    {
        Id = command.Id;
        _bytes = GroupReadRegister.GroupBytes(command.ToBytes().Span, format, indexes);
    }

    public GroupReadCommand(ushort[] indexes, RegisterAbstract register, byte format = 0)
    {
        Id = 0x09; // CMD_R_REG
        Register = new GroupReadRegister(register, indexes, format);
        _bytes = Register.ToBytes().ToArray();
    }

    /// <summary>
    /// The register read, for a group of a register; null for a group of a command.
    /// </summary>
    public GroupReadRegister? Register { get; }

    public override Memory<byte> ToBytes() => _bytes;
}
