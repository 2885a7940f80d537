/*
 * Two-byte write request for register 252: the id, then the byte attempt count unchanged. For
 * example, 5 gives {252, 5}. Counts above 255 cannot be expressed.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SIM_CHG_MAX_TRIES;

/// <summary>
/// Запись максимального числа попыток выхода на связь с сервером
/// </summary>
public class REG_GPRS_SIM_CHG_MAX_TRIES_WRITE : RegisterAbstract
{
    private byte RequestParameter { get; }

    public REG_GPRS_SIM_CHG_MAX_TRIES_WRITE(byte parameter)
    {
        RegisterId = 252;
        RequestParameter = parameter;
    }

    public override Memory<byte> ToBytes()
    {
        byte paramBytes = RequestParameter;
        return new[] { RegisterId, paramBytes };
    }
}
