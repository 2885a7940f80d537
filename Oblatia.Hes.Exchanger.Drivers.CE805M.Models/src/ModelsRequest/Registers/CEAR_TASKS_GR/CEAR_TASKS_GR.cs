/*
 * Request object for register 210 whose ToBytes yields an empty byte sequence rather than a
 * payload carrying the register id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_TASKS_GR;

public class CEAR_TASKS_GR : RegisterAbstract
{
    public CEAR_TASKS_GR()
    {
        RegisterId = 210;
    }
    public override Memory<byte> ToBytes()
    {
        return Array.Empty<byte>();
    }
}
