namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule;


/// <summary>
/// Особенные дни
/// </summary>
/// <param name="SpecialDays">Особенные дни</param>
public record SpecialDaysDTO(IEnumerable<SpecialDay> SpecialDays);
