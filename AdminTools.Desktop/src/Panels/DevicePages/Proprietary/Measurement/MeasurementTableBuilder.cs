using System.Collections.ObjectModel;
using AdminTools.Common;
using AdminTools.Panels.DevicePages.Pages.Measurement;
using AdminTools.ViewModels.DevicePages;
using Avalonia.Controls;
using Avalonia.Controls.Models.TreeDataGrid;
using Avalonia.Controls.Templates;
using Avalonia.Media;
using Oblatia.AdminTools.DataModel;

namespace AdminTools.Panels.DevicePages.Proprietary.Measurement;

/// <summary>
/// Builds the measurement table of a page: a row per data channel (a physical quantity with its
/// tags), a column per time the data was fixed.
/// </summary>
public static class MeasurementTableBuilder
{
    public static string ApsentDataTextGet() => "";

    public static string EmptyDataTextGet() => "-";

    /// <summary>
    /// The period shown: the page's From/To where set, else the first and last time in the data;
    /// the point is the period's end.
    /// </summary>
    public static (DateTime start, DateTime end, DateTime point) DateTimePointsGet(MeasurementPageData pageData)
    {
        var times = pageData.Store.Where(x => x.FixDt.HasValue).Select(x => x.FixDt!.Value.LocalDateTime).ToList();
        var start = pageData.From ?? (times.Count > 0 ? times.Min() : DateTime.Today);
        var end = pageData.To ?? (times.Count > 0 ? times.Max() : DateTime.Today);
        return (start, end, end);
    }

    /// <summary>
    /// The page's data by channel, in the order the channels first come.
    /// </summary>
    public static List<IGrouping<string, MeasurementData>> PortionsGet(MeasurementPageData pageData)
        => pageData.Store.Where(x => x.PhysType is not null).GroupBy(ChannelKey).ToList();

    /// <summary>
    /// The time of the column a value stands in: the values of a static page, read together, in one
    /// (at the latest of their times); day and month values in one a day or month; others at their time.
    /// </summary>
    public static Func<DateTime, DateTime> ColumnTimeGet(MeasurementPageData pageData)
    {
        var latest = pageData.Store.Max(x => x.FixDt?.LocalDateTime) ?? default;
        return pageData.TimePeriodKind switch
        {
            MeasurementDateTimePeriodKind.Static => _ => latest,
            MeasurementDateTimePeriodKind.Days => x => x.Date,
            MeasurementDateTimePeriodKind.Months => x => new DateTime(x.Year, x.Month, 1),
            _ => x => x
        };
    }

    /// <summary>
    /// A column per distinct column time (ColumnTimeGet) of the data between start and end, tagged
    /// with its time; the times are added to dateTimes in column order.
    /// </summary>
    public static List<IColumn<DataChannelSequence>> GenerateDateColumns(MeasurementPageData pageData, List<DateTime> dateTimes,
        ref DateTime dateTimeStart, ref DateTime dateTimeEnd, ref DateTime dateTimePoint)
    {
        var column = ColumnTimeGet(pageData);
        var (start, end) = (column(dateTimeStart), column(dateTimeEnd));
        var times = pageData.Store.Where(x => x.FixDt.HasValue).Select(x => column(x.FixDt!.Value.LocalDateTime))
            .Where(x => x >= start && x <= end).Distinct().OrderBy(x => x).ToList();
        dateTimes.AddRange(times);
        var format = pageData.TimePeriodKind switch
        {
            MeasurementDateTimePeriodKind.Days => Consts.DateColumnFormat,
            MeasurementDateTimePeriodKind.Months => Consts.MonthColumnFormat,
            _ => Consts.DateTimeColumnFormat
        };
        return times.Select(time => (IColumn<DataChannelSequence>)new TemplateColumn<DataChannelSequence>(time.ToString(format),
            new FuncDataTemplate<DataChannelSequence>((row, _) => Cell(row is null ? null : DataGet(time, row), pageData, row)))
        { Tag = time }).ToList();
    }

    /// <summary>
    /// A row per channel with its cells at the given times.
    /// </summary>
    public static void DataFill(MeasurementPageData pageData, List<DateTime> dateTimes, DateTime dateTimePoint,
        List<IGrouping<string, MeasurementData>> portions, ObservableCollection<DataChannelSequence> source)
    {
        var wanted = dateTimes.ToHashSet();
        var column = ColumnTimeGet(pageData);
        foreach (var portion in portions)
        {
            var first = portion.First();
            var tags = pageData.TagCategories
                .Select(c => (c, tag: c.Symbol is not null && first.Tags.TryGetValue(c.Symbol, out var t) ? t : null))
                .Where(x => x.tag is not null).ToDictionary(x => x.c, x => x.tag!);
            var name = pageData.DataChannelFullNameProvider?.Invoke(pageData, first.PhysType!, tags)
                ?? string.Join(" ", new[] { first.PhysType!.Caption }.Concat(tags.Values.Select(x => x.Caption)).Where(x => !string.IsNullOrWhiteSpace(x)))
                   + (MeasurementTableDataSource.UnitGet(pageData, first.PhysType) is { Length: > 0 } unit ? $", {unit}" : "");
            var row = new DataChannelSequence(name, first.PhysType!, tags);
            foreach (var m in portion.Where(x => x.FixDt.HasValue))
            {
                var time = column(m.FixDt!.Value.LocalDateTime);
                if (wanted.Contains(time))
                    row.Datas[time] = new Data(time, m.Value, m.Status);
            }
            source.Add(row);
        }
    }

    public static Data? DataGet(DateTime dateTime, DataChannelSequence channel) => channel.Datas.GetValueOrDefault(dateTime);

    private static string ChannelKey(MeasurementData m)
        => $"{m.PhysType!.Symbol}|{m.PhysType.AdditionalIdentifier}|{string.Join(";", m.Tags.OrderBy(x => x.Key).Select(x => $"{x.Key}={x.Value.Symbol}"))}";

    private static Control Cell(Data? data, MeasurementPageData pageData, DataChannelSequence? row)
    {
        var color = data is null ? "" : ColorConverter.MeasurementCellStatusColorsCodesGet(data.Status);
        return new Border
        {
            Background = color == "" ? null : Brush.Parse(color),
            Padding = new Avalonia.Thickness(4, 1),
            Child = new TextBlock { Text = data is null || row is null ? ApsentDataTextGet() : MeasurementTableDataSource.MeasurementDataColumn.GetDataCellValueAsText(data, pageData, row) }
        };
    }

    /// <summary>
    /// The table of the page, rebuilt whenever its data is replaced.
    /// </summary>
    public static Control CreateView(MeasurementPageData pageData)
    {
        var host = new ContentControl();
        void Fill()
        {
            var (start, end, point) = DateTimePointsGet(pageData);
            var dateTimes = new List<DateTime>();
            var columns = GenerateDateColumns(pageData, dateTimes, ref start, ref end, ref point);
            var rows = new ObservableCollection<DataChannelSequence>();
            DataFill(pageData, dateTimes, point, PortionsGet(pageData), rows);
            var source = new FlatTreeDataGridSource<DataChannelSequence>(rows);
            source.Columns.Add(new TextColumn<DataChannelSequence, string>(Strings.Channel, x => x.Name));
            foreach (var column in columns) source.Columns.Add(column);
            host.Content = rows.Count == 0 ? new TextBlock { Text = Strings.NoData } : new TreeDataGrid { Source = source, MaxHeight = 400 };
        }
        Fill();
        // Data comes a record at a time: one rebuild per burst of changes.
        var pending = false;
        void Changed()
        {
            if (pending) return;
            pending = true;
            Avalonia.Threading.Dispatcher.UIThread.Post(() => { pending = false; Fill(); });
        }
        var store = pageData.Store;
        store.CollectionChanged += (_, _) => Changed();
        pageData.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName != nameof(MeasurementPageData.Store)) return;
            store = pageData.Store;
            store.CollectionChanged += (_, _) => Changed();
            Changed();
        };
        return host;
    }
}
