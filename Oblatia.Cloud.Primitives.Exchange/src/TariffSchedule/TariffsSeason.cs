namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule;

/// <summary>
/// Сезон: from StartDT on the week profile WeekName applies. Year 1 marks a start that recurs
/// every year.
/// </summary>
public record TariffsSeason(string Name, DateOnly StartDT, string WeekName);
