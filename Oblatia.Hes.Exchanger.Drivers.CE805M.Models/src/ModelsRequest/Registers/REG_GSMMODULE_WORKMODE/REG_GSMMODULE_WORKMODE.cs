using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE;

/// <summary>
/// Оперативный режим работы GSM-модуля
/// </summary>
public class REG_GSMMODULE_WORKMODE : RegisterAbstract
{
    /// <summary>
    /// Конструктор объекта запроса
    /// </summary>
    public REG_GSMMODULE_WORKMODE()
    {
        RegisterId = 243;
    }

    /// <summary>
    /// A read request carries only register byte 243.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
