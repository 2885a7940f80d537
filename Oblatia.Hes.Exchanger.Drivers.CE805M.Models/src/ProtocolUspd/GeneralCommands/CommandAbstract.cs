namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.GeneralCommands;

/// <summary>
/// A USPD command: its code (<see cref="CommandId"/>) and its payload. A command without a payload
/// of its own sends none.
/// </summary>
public abstract class CommandAbstract : IToBytesConverterAbility
{
    public byte Id { get; protected set; }

    public virtual Memory<byte> ToBytes() => Memory<byte>.Empty;
}
