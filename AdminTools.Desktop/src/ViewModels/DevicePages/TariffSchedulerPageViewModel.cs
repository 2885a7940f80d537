using System.Collections.ObjectModel;
using System.Globalization;
using AdminTools.Common;
using AdminTools.Panels.DevicePages;
using Avalonia.Controls;
using Avalonia.Threading;
using Oblatia.Cloud.Primitives.Exchange.TariffSchedule;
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

    /// <summary>
    /// The tables of the page's schedule (its activation date, day profiles, week profiles, seasons),
    /// drawn anew when a read (on the exchange thread) puts in another schedule or other profiles. On an
    /// editable (passive) schedule the user changes the activation date, the day profiles' switch times
    /// and tariffs, the week profiles' day profile of each weekday and the seasons' name, week and start;
    /// a write sends what was changed.
    /// </summary>
    public static Control CreateView(TariffSchedulerPageData pageData)
    {
        var panel = new StackPanel { Spacing = 8 };
        var editable = pageData.IsEditable;
        void Fill()
        {
            panel.Children.Clear();
            var store = pageData.Store;
            var activation = store.DataActivate?.ToString("dd MMM yyyy") ?? "";
            panel.Children.Add(SimpleTable.Create(Strings.CalendarActivation, [Strings.Date], [[activation]],
                cellEditor: (_, _) => editable ? Cell(activation, text => ActivationSet(store, text)) : null));
            var dayProfiles = store.DayProfilesData.ToList();
            var days = DayProfileDataGet(store.DayProfilesData);
            string[] switches = editable ? [Strings.TariffSwitches] : [];
            panel.Children.Add(SimpleTable.Create(Strings.DayProfiles, ["№", .. switches, .. Enumerable.Range(0, HoursInDay).Select(h => h.ToString("00"))],
                days.Select(d => new[] { d.DayId.ToString() }.Concat(switches.Select(_ => "")).Concat(Enumerable.Range(0, HoursInDay).Select(h => d.Datas[h.ToString()].Tariff ?? "")).ToArray()), text => ColorConverter.TariffColorCodeGet(text),
                cellEditor: (r, c) => editable && c == 1 ? Cell(SwitchesText(dayProfiles[r]), text => SwitchesSet(dayProfiles[r], text), () => Dispatcher.UIThread.Post(Fill)) : null));
            var weekDays = Enumerable.Range(1, 7).Select(i => i == 7 ? DayOfWeek.Sunday : (DayOfWeek)i).ToArray();
            var weekProfiles = store.WeekProfilesData.ToList();
            panel.Children.Add(SimpleTable.Create(Strings.WeekProfiles, ["№", .. weekDays.Select(DayOfWeekHeaderGet)],
                WeekProfileDataGet(store.WeekProfilesData).Select(w => new[] { w.Name }.Concat(Enumerable.Range(1, 7).Select(i => w.Datas.GetValueOrDefault(i.ToString()) ?? "")).ToArray()),
                cellEditor: (r, c) => editable && c > 0 ? Cell(weekProfiles[r].WeekProfiles.TryGetValue(weekDays[c - 1], out var id) ? id.ToString() : "",
                    text => DayIdSet(weekProfiles[r], weekDays[c - 1], text)) : null));
            var seasons = store.SeasonProfilesData.OrderBy(x => x.StartDateTime.Month).ThenBy(x => x.StartDateTime.Day).ToList();
            panel.Children.Add(SimpleTable.Create(Strings.Seasons, [Strings.Name, Strings.WeekProfiles, Strings.DateStart],
                seasons.Select(s => new[] { s.Name, s.WeekName, s.StartDateTime.ToString("dd MMM") }),
                cellEditor: (r, c) => !editable ? null : c switch
                {
                    0 => Cell(seasons[r].Name, text => { seasons[r].Name = text; return null; }),
                    1 => Cell(seasons[r].WeekName, text => { seasons[r].WeekName = text; return null; }),
                    _ => Cell(seasons[r].StartDateTime.ToString("dd MMM"), text => StartSet(seasons[r], text))
                }));
        }
        Fill();
        // A read sets the schedule's tables on the exchange thread: the view follows on the UI thread.
        var shown = pageData.Store;
        void StoreChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) => Dispatcher.UIThread.Post(Fill);
        shown.PropertyChanged += StoreChanged;
        pageData.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName != nameof(TariffSchedulerPageData.Store)) return;
            shown.PropertyChanged -= StoreChanged;
            (shown = pageData.Store).PropertyChanged += StoreChanged;
            Dispatcher.UIThread.Post(Fill);
        };
        return panel;
    }

    /// <summary>
    /// A cell the user changes: the entry is taken when it is done (focus leaves); an entry the
    /// schedule cannot take shows its error and leaves the schedule as it was.
    /// </summary>
    private static TextBox Cell(string text, Func<string, string?> apply, Action? applied = null)
    {
        var box = new TextBox { Text = text, MinWidth = 48 };
        box.LostFocus += (_, _) =>
        {
            var error = box.Text == text ? null : apply(box.Text ?? "");
            DataValidationErrors.SetErrors(box, error is null ? null : [error]);
            if (error is not null || box.Text == text) return;
            text = box.Text ?? "";
            applied?.Invoke();
        };
        return box;
    }

    /// <summary>A day profile's switches as the user edits them: "00:00 T1, 07:00 T2, 23:00 T1".</summary>
    private static string SwitchesText(DayProfilesData day) => string.Join(", ", day.DayProfiles.OrderBy(x => x.Key).Select(x => $"{x.Key:hh\\:mm} {x.Value}"));

    /// <summary>
    /// The day profile's switches from what the user typed (time and tariff, by commas); an entry
    /// that is no time of the day with a tariff, or a time given twice, is refused.
    /// </summary>
    private static string? SwitchesSet(DayProfilesData day, string text)
    {
        var switches = new Dictionary<TimeSpan, string>();
        foreach (var entry in text.Split([',', ';'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var parts = entry.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2 || !TimeSpan.TryParseExact(parts[0], @"h\:mm", CultureInfo.InvariantCulture, out var at) || at >= TimeSpan.FromDays(1)
                || !Enum.TryParse<Tariff>(parts[1], true, out var tariff) || !Enum.IsDefined(tariff) || !switches.TryAdd(at, tariff.ToString()))
                return $"{Strings.StatusDataWrong}: {entry}";
        }
        day.DayProfiles = switches.OrderBy(x => x.Key).ToDictionary();
        return null;
    }

    /// <summary>The day profile (its number) of a weekday of a week profile.</summary>
    private static string? DayIdSet(WeekProfilesData week, DayOfWeek day, string text)
    {
        if (!int.TryParse(text, out var dayId))
            return Strings.StatusDataWrong;
        week.WeekProfiles[day] = dayId;
        return null;
    }

    /// <summary>The date the meter is to activate the calendar on (as shown or "dd.MM.yyyy"; none when empty).</summary>
    private static string? ActivationSet(TariffSchedulerStore store, string text)
    {
        var date = default(DateOnly);
        if (text.Length > 0 && !DateOnly.TryParseExact(text, ["dd MMM yyyy", "d MMM yyyy", "dd.MM.yyyy", "d.M.yyyy"], CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            return Strings.StatusDataWrong;
        store.DataActivate = text.Length > 0 ? date : null;
        return null;
    }

    /// <summary>A season's start (day and month, as shown or "dd.MM") in the year it has.</summary>
    private static string? StartSet(SeasonProfilesData season, string text)
    {
        if (!DateOnly.TryParseExact(text, ["dd MMM", "d MMM", "dd.MM", "d.M"], CultureInfo.CurrentCulture, DateTimeStyles.None, out var start))
            return Strings.StatusDataWrong;
        season.StartDateTime = new DateOnly(season.StartDateTime.Year, start.Month, start.Day);
        return null;
    }
}
