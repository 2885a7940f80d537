namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

/// <summary>
/// A register of the unit, read with CMD_R_REG and written with CMD_W_REG; its bytes (the register
/// id first, unless the register says otherwise) are the command's payload.
/// </summary>
public abstract class RegisterAbstract : IToBytesConverterAbility
{
    public byte RegisterId { get; protected set; }

    public abstract Memory<byte> ToBytes();
}
