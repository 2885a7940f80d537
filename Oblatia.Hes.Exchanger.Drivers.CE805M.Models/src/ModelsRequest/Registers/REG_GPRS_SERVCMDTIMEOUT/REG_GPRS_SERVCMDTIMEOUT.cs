using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVCMDTIMEOUT;

/// <summary>
/// Время ожидания ответной команды с сервера УСПД
/// </summary>
public class REG_GPRS_SERVCMDTIMEOUT : RegisterAbstract
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_GPRS_SERVCMDTIMEOUT()
    {
        RegisterId = 248;
    }

    /// <summary>
    /// A read request carries only register byte 248.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
