/*
 * Write request for register 247: the id plus the ushort port as two BitConverter bytes in machine
 * byte order. On little-endian hosts, port 8080 (0x1F90) becomes {247, 0x90, 0x1F}.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVERPORT;

/// <summary>
/// Запись порта сервера, с которым осуществляет выход на связь УСПД
/// </summary>
public class REG_GPRS_SERVERPORT_WRITE : RegisterAbstract
{
    private ushort RequestParameter { get; }

    public REG_GPRS_SERVERPORT_WRITE(ushort parameter)
    {
        RegisterId = 247;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        byte[] ipBytes = BitConverter.GetBytes(RequestParameter);
        return new[] { RegisterId }.Concat(ipBytes).ToArray();
    }
}
