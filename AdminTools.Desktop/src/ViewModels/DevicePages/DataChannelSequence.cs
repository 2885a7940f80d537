using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Common.Enums;

namespace AdminTools.ViewModels.DevicePages;

/// <summary>
/// One cell of a measurement table: the value a channel has at a time and its status.
/// </summary>
public class Data(DateTime dateTime, double value, MeasurementStatus status)
{
    public DateTime DateTime { get; } = dateTime;
    public double Value { get; } = value;
    public MeasurementStatus Status { get; } = status;
}

/// <summary>
/// One row of a measurement table: a data channel (a physical quantity with its tags) and its values
/// by time.
/// </summary>
public class DataChannelSequence(string name, MeasurementPhysType physType, IReadOnlyDictionary<MeasurementTagCategory, MeasurementDataTag> tags)
{
    public string Name { get; } = name;
    public MeasurementPhysType PhysType { get; } = physType;
    public IReadOnlyDictionary<MeasurementTagCategory, MeasurementDataTag> Tags { get; } = tags;
    public Dictionary<DateTime, Data> Datas { get; } = [];
}
