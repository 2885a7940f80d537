using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVERPORT;

/// <summary>
/// Порт сервера, с которым осуществляет выход на связь УСПД
/// </summary>
public class REG_GPRS_SERVERPORT : RegisterAbstract
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_GPRS_SERVERPORT()
    {
        RegisterId = 247;
    }

    /// <summary>
    /// A read request carries only register byte 247.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
