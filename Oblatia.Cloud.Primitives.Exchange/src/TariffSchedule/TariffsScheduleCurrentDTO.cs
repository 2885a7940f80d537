namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule;

/// <summary>
/// Текущее тарифное расписание: the ranges of each tariff today as text, or the current season
/// and the time to its change. An instance made without arguments carries an empty schedule.
/// </summary>
public record TariffsScheduleCurrentDTO
{
    public TariffsScheduleCurrentDTO() { }

    public TariffsScheduleCurrentDTO(Dictionary<Tariff, string> TariffsScheduleCurrent) =>
        this.TariffsScheduleCurrent = TariffsScheduleCurrent;

    public Dictionary<Tariff, string> TariffsScheduleCurrent { get; set; } = new();

    public string? ExternalSeasonName { get; set; }

    public TimeSpan? NextTariffsSeasonChange { get; set; }

    public string? TariffsWeekName { get; set; }
}
