namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule;

/// <summary>
/// Сезон вместе со своим недельным профилем.
/// </summary>
public record TariffsSeasonUnion(string Name, DateOnly StartDT, Dictionary<DayOfWeek, int> TariffsWeekGraphics);
