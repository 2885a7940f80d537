using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Data of a measurement page: which quantities and tags to read over which period, and the values
/// read (Store). PrimaryLayout and SecondaryLayout hold the page's own input widgets.
/// </summary>
public class MeasurementPageData : PageDataBase
{
    private DateTime? _from;
    private DateTime? _to;
    private int? _dateTimePeriodValue;
    private ObservableCollection<MeasurementData> _store = new();

    public MeasurementPageData()
    {
    }

    public MeasurementPageData(string dataTypeSymbol, MeasurementDateTimePeriodKind dateTimePeriodKind, int? dateTimePeriodValue,
        byte fraction, MeasurementChartType chartType, MeasurementPhysType[] physTypes, MeasurementTagCategory[]? tags = null)
    {
        DataType = dataTypeSymbol;
        TimePeriodKind = dateTimePeriodKind;
        _dateTimePeriodValue = dateTimePeriodValue;
        Fraction = fraction;
        ChartType = chartType;
        PhysTypes = new(physTypes);
        TagCategories = new(tags ?? []);
    }

    /// <summary>
    /// The same with the arguments named after the properties.
    /// </summary>
    public MeasurementPageData(string DataType, MeasurementDateTimePeriodKind TimePeriodKind, int? DateTimePeriodValue,
        byte Fraction, MeasurementChartType ChartType, IEnumerable<MeasurementPhysType> PhysTypes, IEnumerable<MeasurementTagCategory> TagCategories)
        : this(DataType, TimePeriodKind, DateTimePeriodValue, Fraction, ChartType, PhysTypes.ToArray(), TagCategories.ToArray())
    {
    }

    /// <summary>
    /// Kind of data, e.g. "DT_CURRENT", "DT_INTEGRAL".
    /// </summary>
    public string DataType { get; set; } = "";

    public MeasurementDateTimePeriodKind TimePeriodKind { get; set; }

    public int? DateTimePeriodValue
    {
        get => _dateTimePeriodValue;
        set => SetProperty(ref _dateTimePeriodValue, value);
    }

    /// <summary>
    /// Digits after the decimal point.
    /// </summary>
    public byte Fraction { get; set; }

    public MeasurementChartType ChartType { get; set; }

    public MetricPrefix MetricPrefix { get; set; }

    public ObservableCollection<MeasurementPhysType> PhysTypes { get; set; } = new();

    public ObservableCollection<MeasurementTagCategory> TagCategories { get; set; } = new();

    public DateTime? From
    {
        get => _from;
        set => SetProperty(ref _from, value);
    }

    public DateTime? To
    {
        get => _to;
        set => SetProperty(ref _to, value);
    }

    public ObservableCollection<MeasurementData> Store
    {
        get => _store;
        set => SetProperty(ref _store, value ?? new());
    }

    /// <summary>
    /// Names of a data channel (quantity with tags) in charts and tables; null gives the default.
    /// </summary>
    [JsonIgnore]
    public Func<MeasurementPageData, MeasurementPhysType, IReadOnlyDictionary<MeasurementTagCategory, MeasurementDataTag>, string>? DataChannelFullNameProvider { get; set; }

    [JsonIgnore]
    public Func<MeasurementPageData, MeasurementPhysType, IReadOnlyDictionary<MeasurementTagCategory, MeasurementDataTag>, string>? DataChannelShortNameProvider { get; set; }

    [JsonIgnore]
    public AtStackPanel PrimaryLayout { get; } = new();

    [JsonIgnore]
    public AtStackPanel SecondaryLayout { get; } = new();

    /// <summary>
    /// Copies the period and the selected quantities and tags (matched by symbol).
    /// </summary>
    public override void CopySettingsTo(PageDataBase target)
    {
        if (target is not MeasurementPageData data)
            return;

        data.From = From;
        data.To = To;
        data.DateTimePeriodValue = DateTimePeriodValue;
        foreach (var physType in PhysTypes)
        {
            var other = data.PhysTypes.FirstOrDefault(x => x.Symbol == physType.Symbol && x.AdditionalIdentifier == physType.AdditionalIdentifier);
            if (other is not null)
                other.Selected = physType.Selected;
        }

        foreach (var category in TagCategories)
        {
            var otherCategory = data.TagCategories.FirstOrDefault(x => x.Symbol == category.Symbol);
            if (otherCategory is null)
                continue;
            foreach (var tag in category.Tags)
            {
                var other = otherCategory.Tags.FirstOrDefault(x => x.Symbol == tag.Symbol);
                if (other is not null)
                    other.Selected = tag.Selected;
            }
        }
    }
}
