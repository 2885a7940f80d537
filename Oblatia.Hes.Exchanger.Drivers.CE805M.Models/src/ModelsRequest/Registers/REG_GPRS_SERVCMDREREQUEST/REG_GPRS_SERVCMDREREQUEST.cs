using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVCMDREREQUEST;

/// <summary>
/// Максимальное число повторов запросов с сервера УСПД
/// </summary>
public class REG_GPRS_SERVCMDREREQUEST : RegisterAbstract
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_GPRS_SERVCMDREREQUEST()
    {
        RegisterId = 249;
    }

    /// <summary>
    /// A read request carries only register byte 249.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
