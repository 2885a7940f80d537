namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule;

/// <summary>
/// Тарифное расписание: seasons with their week profiles and the day profiles; a null
/// ActivationTime leaves the activation time of the calendar unchanged.
/// </summary>
public record TariffsScheduleDTO(DateOnly? ActivationTime, IEnumerable<TariffsSeasonUnion> TariffsSeasons,
    IEnumerable<TariffsDaysProfile> TariffsDaysProfiles);
