using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_SERVERIP;

/// <summary>
/// IP-адрес сервера, с которым осуществляет выход на связь УСПД
/// </summary>
public class REG_GPRS_SERVERIP : RegisterAbstract
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_GPRS_SERVERIP()
    {
        RegisterId = 246;
    }

    /// <summary>
    /// A read request carries only register byte 246.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
