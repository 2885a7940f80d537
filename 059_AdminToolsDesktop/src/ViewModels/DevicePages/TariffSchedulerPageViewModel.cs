using System.Collections.ObjectModel;
using System.Globalization;
using AdminTools.Common;
using AdminTools.Panels.DevicePages;
using Avalonia.Controls;
using Oblatia.AdminTools.DataModel;

namespace AdminTools.ViewModels.DevicePages;

/// <summary>
/// A day profile by hour: the tariff in force at the start of each hour ("0".."23").
/// </summary>
public class DayProfileData(byte dayId)
{
    public byte DayId { get; } = dayId;
    public Dictionary<string, HourTariff> Datas { get; } = [];
}

public record HourTariff(string? Tariff);

/// <summary>
/// A week profile: the day profile id of each weekday, keyed "1" (Monday) .. "7" (Sunday).
/// </summary>
public class WeekProfileData(string name)
{
    public string Name { get; } = name;
    public Dictionary<string, string> Datas { get; } = [];
}

public record SeasonProfileData(string Name, string WeekName, DateOnly DateStart);

/// <summary>
/// The tables of a tariff schedule page: day profiles by hour, week profiles by weekday, seasons.
/// </summary>
public static class TariffSchedulerPageViewModel
{
    private const int HoursInDay = 24;

    /// <summary>
    /// The tariff of an hour is the one switched on last at or before it; before the day's first
    /// switch the day's last tariff holds (it runs on from the day before).
    /// </summary>
    public static List<DayProfileData> DayProfileDataGet(ObservableCollection<DayProfilesData> days) => days.Select(day =>
    {
        var data = new DayProfileData(day.DayId);
        var switches = day.DayProfiles.OrderBy(x => x.Key).ToList();
        for (var hour = 0; hour < HoursInDay; hour++)
        {
            var at = TimeSpan.FromHours(hour);
            var tariff = switches.LastOrDefault(x => x.Key <= at).Value ?? switches.LastOrDefault().Value;
            data.Datas[hour.ToString()] = new HourTariff(tariff);
        }
        return data;
    }).ToList();

    public static List<WeekProfileData> WeekProfileDataGet(ObservableCollection<WeekProfilesData> weeks) => weeks.Select(week =>
    {
        var data = new WeekProfileData(week.Name);
        foreach (var (day, dayId) in week.WeekProfiles)
            data.Datas[(day == DayOfWeek.Sunday ? 7 : (int)day).ToString()] = dayId.ToString();
        return data;
    }).ToList();

    public static List<SeasonProfileData> SeasonProfileDataGet(ObservableCollection<SeasonProfilesData> seasons)
        => seasons.OrderBy(x => x.StartDateTime.Month).ThenBy(x => x.StartDateTime.Day)
            .Select(x => new SeasonProfileData(x.Name, x.WeekName, x.StartDateTime)).ToList();

    public static string DayOfWeekHeaderGet(DayOfWeek day) => CultureInfo.CurrentUICulture.DateTimeFormat.GetAbbreviatedDayName(day);

    public static Control CreateView(TariffSchedulerPageData pageData)
    {
        var panel = new StackPanel { Spacing = 8 };
        void Fill()
        {
            panel.Children.Clear();
            var store = pageData.Store;
            var days = DayProfileDataGet(store.DayProfilesData);
            panel.Children.Add(SimpleTable.Create(Strings.DayProfiles, ["№", .. Enumerable.Range(0, HoursInDay).Select(h => h.ToString("00"))],
                days.Select(d => new[] { d.DayId.ToString() }.Concat(Enumerable.Range(0, HoursInDay).Select(h => d.Datas[h.ToString()].Tariff ?? "")).ToArray()), text => ColorConverter.TariffColorCodeGet(text)));
            var weekDays = Enumerable.Range(1, 7).Select(i => i == 7 ? DayOfWeek.Sunday : (DayOfWeek)i).ToArray();
            panel.Children.Add(SimpleTable.Create(Strings.WeekProfiles, ["№", .. weekDays.Select(DayOfWeekHeaderGet)],
                WeekProfileDataGet(store.WeekProfilesData).Select(w => new[] { w.Name }.Concat(Enumerable.Range(1, 7).Select(i => w.Datas.GetValueOrDefault(i.ToString()) ?? "")).ToArray())));
            panel.Children.Add(SimpleTable.Create(Strings.Seasons, [Strings.Name, Strings.WeekProfiles, Strings.DateStart],
                SeasonProfileDataGet(store.SeasonProfilesData).Select(s => new[] { s.Name, s.WeekName, s.DateStart.ToString("dd MMM") })));
        }
        Fill();
        pageData.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(TariffSchedulerPageData.Store)) Fill(); };
        return panel;
    }
}
