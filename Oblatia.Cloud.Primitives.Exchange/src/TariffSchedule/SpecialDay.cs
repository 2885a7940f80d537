namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule;

/// <summary>
/// Особенный день
/// </summary>
/// <param name="Date">Дата</param>
/// <param name="DayId">Идентификатор дня расписания</param>
public record SpecialDay(DateOnly Date, byte DayId);
