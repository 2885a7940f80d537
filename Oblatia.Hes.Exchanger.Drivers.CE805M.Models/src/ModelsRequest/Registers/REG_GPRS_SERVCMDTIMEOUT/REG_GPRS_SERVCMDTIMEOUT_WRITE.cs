/*
 * Write request for register 248: the id followed by the ushort timeout as two BitConverter bytes
 * in machine byte order. On a little-endian host, 60 (0x003C) gives {248, 0x3C, 0x00}.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVCMDTIMEOUT;

/// <summary>
/// Запись времени ожидания ответной команды с сервера УСПД
/// </summary>
public class REG_GPRS_SERVCMDTIMEOUT_WRITE : RegisterAbstract
{
    private ushort RequestParameter { get; }

    public REG_GPRS_SERVCMDTIMEOUT_WRITE(ushort parameter)
    {
        RegisterId = 248;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        byte[] ipBytes = BitConverter.GetBytes(RequestParameter);
        return new[] { RegisterId }.Concat(ipBytes).ToArray();
    }
}
