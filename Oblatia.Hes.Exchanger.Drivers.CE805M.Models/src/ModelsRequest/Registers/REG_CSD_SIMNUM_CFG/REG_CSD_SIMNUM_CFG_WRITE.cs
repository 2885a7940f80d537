/*
 * Builds the two-byte write request for register 244: the register id, then the SimSlot enum cast
 * to a byte.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;

/// <summary>
/// Запись номера SIM-карты, используемой для выхода на связь с сервером
/// </summary>
public class REG_CSD_SIMNUM_CFG_WRITE : RegisterAbstract
{
    private SimSlot RequestParameter { get; }

    public REG_CSD_SIMNUM_CFG_WRITE(SimSlot parameter)
    {
        RegisterId = 244;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        // The slot is sent as its numeric enum value, so changing SimSlot's numbers changes what
        // the device receives.
        byte paramBytes = (byte)RequestParameter;
        return new[] { RegisterId, paramBytes };
    }
}
