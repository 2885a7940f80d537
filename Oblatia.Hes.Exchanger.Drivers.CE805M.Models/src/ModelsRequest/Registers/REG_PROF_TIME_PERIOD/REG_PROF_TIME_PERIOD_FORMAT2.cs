/*
 * Read request for register 196 sending only the id byte. Its write counterpart packs four
 * averaging-period rows after the same id.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ProfTimePeriod;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_PROF_TIME_PERIOD;

/// <summary>
/// Получение профилей времени усреднения
/// </summary>
public class REG_PROF_TIME_PERIOD_FORMAT2 : RegisterAbstract
{
    /// <summary>
    /// Конструктор объекта запроса
    /// </summary>
    public REG_PROF_TIME_PERIOD_FORMAT2()
    {
        RegisterId = 196;
    }

    public override Memory<byte> ToBytes()
    {
        return new[] { RegisterId };
    }
}
