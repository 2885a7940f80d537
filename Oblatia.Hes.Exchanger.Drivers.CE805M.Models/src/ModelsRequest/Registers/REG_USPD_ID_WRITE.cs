/*
 * Write request for register 50 that encodes the string with the helper's CP1251 conversion. It
 * appends those bytes after the id, adding no length prefix or terminator here.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Запись устройства в УСПД
/// </summary>
public class REG_USPD_ID_WRITE : RegisterAbstract
{
    private string RequestParameter { get; }

    public REG_USPD_ID_WRITE(string parameter)
    {
        RegisterId = 50;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        byte[] paramBytes = ToUspdTypeConverter.GetBytesCP1251(RequestParameter);
        return new[] { RegisterId }.Concat(paramBytes).ToArray();
    }

}
