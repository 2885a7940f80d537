using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_CHANELPINGTIME;

/// <summary>
/// Интервал опроса и поддержания канала в активном состоянии (пинг-понг)
/// </summary>
public class REG_GPRS_CHANELPINGTIME : RegisterAbstract
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public REG_GPRS_CHANELPINGTIME()
    {
        RegisterId = 250;
    }

    /// <summary>
    /// A read request carries only register byte 250.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
