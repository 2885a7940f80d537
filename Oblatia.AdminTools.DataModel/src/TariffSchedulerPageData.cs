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
/// A tariff schedule: activation time, seasons, week profiles and day profiles (a read puts in new
/// ones, and the page's view follows).
/// </summary>
public class TariffSchedulerStore : ObservableObject
{
    private DateOnly? _dataActivate;
    private ObservableCollection<SeasonProfilesData> _seasonProfilesData = new();
    private ObservableCollection<WeekProfilesData> _weekProfilesData = new();
    private ObservableCollection<DayProfilesData> _dayProfilesData = new();

    public DateOnly? DataActivate { get => _dataActivate; set => SetProperty(ref _dataActivate, value); }
    public ObservableCollection<SeasonProfilesData> SeasonProfilesData { get => _seasonProfilesData; set => SetProperty(ref _seasonProfilesData, value); }
    public ObservableCollection<WeekProfilesData> WeekProfilesData { get => _weekProfilesData; set => SetProperty(ref _weekProfilesData, value); }
    public ObservableCollection<DayProfilesData> DayProfilesData { get => _dayProfilesData; set => SetProperty(ref _dayProfilesData, value); }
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
