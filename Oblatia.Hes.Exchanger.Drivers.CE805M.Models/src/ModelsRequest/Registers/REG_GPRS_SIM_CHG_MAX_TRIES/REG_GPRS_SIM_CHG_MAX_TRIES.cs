using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SIM_CHG_MAX_TRIES;

/// <summary>
/// Максимальное число попыток выхода на связь с сервером
/// </summary>
public class REG_GPRS_SIM_CHG_MAX_TRIES : RegisterAbstract
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_GPRS_SIM_CHG_MAX_TRIES()
    {
        RegisterId = 252;
    }

    /// <summary>
    /// A read request carries only register byte 252.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
