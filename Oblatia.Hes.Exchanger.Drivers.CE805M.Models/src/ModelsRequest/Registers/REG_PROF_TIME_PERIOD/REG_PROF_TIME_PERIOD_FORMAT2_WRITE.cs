/*
 * Builds a five-byte write request for register 196, with one byte for each of four
 * averaging-period rows. The constructor validates the commercial and technical rows before
 * storing all four. The public properties hold what ToBytes serializes, and ToBytes converts each
 * row with its own ToByte.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.ProfTimePeriod;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_PROF_TIME_PERIOD;

/// <summary>
/// Запись профилей времени усреднения.
/// </summary>
public class REG_PROF_TIME_PERIOD_FORMAT2_WRITE : RegisterAbstract
{
    /// <summary>
    /// Текущее значение (качество электроэнергии)
    /// </summary>
    public ProfTimePeriodRow CurrentValue { get; set; }

    /// <summary>
    /// Значение для профилей коммерческого учета
    /// </summary>
    public ProfTimePeriodRow CommercialProfile { get; set; }

    /// <summary>
    /// Значение профилей параметров цепи
    /// </summary>
    public ProfTimePeriodRow CircuitParameters { get; set; }
    
    /// <summary>
    /// Значение для технического учета
    /// </summary>
    public ProfTimePeriodRow TechnicalProfile { get; set; }

    /// <summary>
    /// Конструктор объекта запроса
    /// </summary>
    public REG_PROF_TIME_PERIOD_FORMAT2_WRITE(ProfTimePeriodRow currentValue, ProfTimePeriodRow commercialProfile, ProfTimePeriodRow circuitParameters, ProfTimePeriodRow technicalProfile)
    {
        // An hour-based period is accepted only with a count of exactly 1, for example 1 hour but
        // not 2 hours. Only the commercial and technical rows are checked this way.
        if (commercialProfile.TimeUnit == ProfTimePeriodUnit.Hour && commercialProfile.Count != 1)
            throw new ArgumentException();

        if (technicalProfile.TimeUnit == ProfTimePeriodUnit.Hour && technicalProfile.Count != 1)
            throw new ArgumentException();

        RegisterId = 196;
        CurrentValue = currentValue;
        CommercialProfile = commercialProfile;
        CircuitParameters = circuitParameters;
        TechnicalProfile = technicalProfile;
    }

    /// <summary>
    /// The byte order is current value, commercial, circuit parameters, technical. Swapping the
    /// properties here would assign the periods to the wrong profiles.
    /// </summary>
    public override Memory<byte> ToBytes()
    {
        return new byte[]
        {
            RegisterId,
            CurrentValue.ToByte(),
            CommercialProfile.ToByte(),
            CircuitParameters.ToByte(),
            TechnicalProfile.ToByte(),
        };
    }
}
