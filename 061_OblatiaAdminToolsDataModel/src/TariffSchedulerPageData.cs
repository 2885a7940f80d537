using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Data of a tariff schedule page (active schedule: read only; passive: editable and writable).
/// </summary>
public class TariffSchedulerPageData : PageDataBase
{
    private TariffSchedulerStore _store = new();

    public TariffSchedulerPageData() : this(false)
    {
    }

    public TariffSchedulerPageData(bool isEditable)
    {
        IsEditable = isEditable;
    }

    public bool IsEditable { get; set; }

    public TariffSchedulerStore Store
    {
        get => _store;
        set => SetProperty(ref _store, value ?? new());
    }

    public override void CopySettingsTo(PageDataBase target)
    {
        if (target is TariffSchedulerPageData data && IsEditable)
            data.Store = Store;
    }
}

/// <summary>
/// A tariff schedule: activation time, seasons, week profiles and day profiles.
/// </summary>
public class TariffSchedulerStore
{
    public DateOnly? DataActivate { get; set; }
    public ObservableCollection<SeasonProfilesData> SeasonProfilesData { get; set; } = new();
    public ObservableCollection<WeekProfilesData> WeekProfilesData { get; set; } = new();
    public ObservableCollection<DayProfilesData> DayProfilesData { get; set; } = new();
}

/// <summary>
/// Day profile: tariff (name) by switch time.
/// </summary>
public class DayProfilesData
{
    public byte DayId { get; set; }
    public Dictionary<TimeSpan, string> DayProfiles { get; set; } = new();
}

/// <summary>
/// Week profile: day profile id by day of week.
/// </summary>
public class WeekProfilesData
{
    public string Name { get; set; } = "";
    public Dictionary<DayOfWeek, int> WeekProfiles { get; set; } = new();
}

/// <summary>
/// Season: the week profile in force from StartDateTime.
/// </summary>
public class SeasonProfilesData
{
    public string Name { get; set; } = "";
    public DateOnly StartDateTime { get; set; }
    public string WeekName { get; set; } = "";
}
