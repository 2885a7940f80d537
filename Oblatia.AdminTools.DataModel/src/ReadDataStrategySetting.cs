using CommunityToolkit.Mvvm.ComponentModel;
using System.Text.Json.Serialization;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Settings of one way of reading a journal (all, to a depth, within an interval).
/// </summary>
[JsonPolymorphic]
[JsonDerivedType(typeof(ReadDataStrategySettingAll), "all")]
[JsonDerivedType(typeof(ReadDataStrategySettingDepth), "depth")]
[JsonDerivedType(typeof(ReadDataStrategySettingInterval), "interval")]
public abstract class ReadDataStrategySetting : ObservableObject
{
    public abstract void CopyFrom(ReadDataStrategySetting other);
}

/// <summary>
/// Read the whole journal.
/// </summary>
public class ReadDataStrategySettingAll : ReadDataStrategySetting
{
    public override void CopyFrom(ReadDataStrategySetting other)
    {
    }
}

/// <summary>
/// Read back from now by Depth periods of SelectedPeriodType, e.g. 7 days.
/// </summary>
public class ReadDataStrategySettingDepth : ReadDataStrategySetting
{
    private uint _depth = 1;
    private MeasurementDateTimePeriodKind _selectedPeriodType = MeasurementDateTimePeriodKind.Days;

    public uint Depth
    {
        get => _depth;
        set => SetProperty(ref _depth, value);
    }

    public MeasurementDateTimePeriodKind SelectedPeriodType
    {
        get => _selectedPeriodType;
        set => SetProperty(ref _selectedPeriodType, value);
    }

    public override void CopyFrom(ReadDataStrategySetting other)
    {
        if (other is not ReadDataStrategySettingDepth depth)
            return;
        Depth = depth.Depth;
        SelectedPeriodType = depth.SelectedPeriodType;
    }
}

/// <summary>
/// Read the records between From and To; a missing bound is open.
/// </summary>
public class ReadDataStrategySettingInterval : ReadDataStrategySetting
{
    private DateTime? _from;
    private DateTime? _to;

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

    public override void CopyFrom(ReadDataStrategySetting other)
    {
        if (other is not ReadDataStrategySettingInterval interval)
            return;
        From = interval.From;
        To = interval.To;
    }
}
