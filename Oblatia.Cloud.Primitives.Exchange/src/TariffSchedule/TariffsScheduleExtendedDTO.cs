namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule;

/// <summary>
/// Расширенное тарифное расписание: the season, week profile and day profile tables as the
/// device keeps them; a null ActivationTime leaves the activation time unchanged.
/// </summary>
public record TariffsScheduleExtendedDTO(DateOnly? ActivationTime, IEnumerable<TariffsSeason> TariffsSeasons,
    IEnumerable<TariffsWeekProfile> TariffsWeekProfiles, IEnumerable<TariffsDaysProfile> TariffsDaysProfiles);
