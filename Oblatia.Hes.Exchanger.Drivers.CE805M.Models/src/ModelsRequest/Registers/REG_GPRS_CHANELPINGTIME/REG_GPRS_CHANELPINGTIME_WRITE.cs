/*
 * Write request for register 250: the id byte followed by the two bytes of the ushort interval
 * from BitConverter. Those bytes follow machine byte order, so on little-endian hosts 300 (0x012C)
 * becomes {250, 0x2C, 0x01}.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_CHANELPINGTIME;

/// <summary>
/// Запись интервала опроса и поддержания канала в активном состоянии (пинг-понг)
/// </summary>
public class REG_GPRS_CHANELPINGTIME_WRITE : RegisterAbstract
{
    private ushort RequestParameter { get; }

    public REG_GPRS_CHANELPINGTIME_WRITE(ushort parameter)
    {
        RegisterId = 250;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        byte[] ipBytes = BitConverter.GetBytes(RequestParameter);
        return new[] { RegisterId }.Concat(ipBytes).ToArray();
    }
}
