using Oblatia.Cloud.Primitives.Common.Enums;

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// One value read for a measurement page: its time, quantity, status and tags (tariff...).
/// </summary>
public class MeasurementData
{
    public DateTimeOffset? FixDt { get; set; }
    public double Value { get; set; }
    public MeasurementPhysType? PhysType { get; set; }
    public MeasurementStatus Status { get; set; }
    public Dictionary<string, MeasurementDataTag> Tags { get; set; } = new();
}
