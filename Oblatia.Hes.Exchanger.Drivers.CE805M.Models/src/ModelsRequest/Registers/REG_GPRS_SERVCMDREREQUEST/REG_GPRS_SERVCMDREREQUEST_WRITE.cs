/*
 * Two-byte write request for register 249: the id, then the raw byte value. For example, 3 gives
 * {249, 3}. The byte type limits the value to 0–255.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVCMDREREQUEST;

public class REG_GPRS_SERVCMDREREQUEST_WRITE : RegisterAbstract
{
    private byte RequestParameter { get; }

    public REG_GPRS_SERVCMDREREQUEST_WRITE(byte parameter)
    {
        RegisterId = 249;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        byte paramBytes = RequestParameter;
        return new[] { RegisterId, paramBytes };
    }
}
