namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule;

/// <summary>
/// Переключение тарифа: from StartTime of the day on the Tariff applies.
/// </summary>
public record TariffsTimeOfUse(TimeSpan StartTime, Tariff Tariff);
