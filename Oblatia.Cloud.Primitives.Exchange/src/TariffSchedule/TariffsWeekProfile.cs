using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.TariffSchedule;

/// <summary>
/// Недельный профиль: the day profile id for each day of the week.
/// </summary>
public record TariffsWeekProfile
{
    public TariffsWeekProfile(string name, Dictionary<DayOfWeek, int> WeekToDayIds)
    {
        Name = name;
        this.WeekToDayIds = WeekToDayIds;
    }

    public string Name { get; init; }

    public Dictionary<DayOfWeek, int> WeekToDayIds { get; init; }

    [JsonIgnore]
    public Dictionary<DayOfWeek, int> TariffsWeekGraphics => WeekToDayIds;
}
