/*
 * Contract for types that produce their own bytes as a Memory<byte> buffer.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;

public interface IToBytesConverterAbility
{
    public Memory<byte> ToBytes();
}
