using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;

/// <summary>
/// Номер SIM-карты, используемой для выхода на связь с сервером
/// </summary>
public class REG_CSD_SIMNUM_CFG : RegisterAbstract
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_CSD_SIMNUM_CFG()
    {
        RegisterId = 244;
    }

    /// <summary>
    /// A read request carries only register byte 244.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
