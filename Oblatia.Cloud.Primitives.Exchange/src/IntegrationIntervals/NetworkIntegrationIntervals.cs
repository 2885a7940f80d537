/*
 * Power integration intervals as ordinal codes 0 to 8, not seconds, so Interval_300 is 3, with no
 * 240, 360 or 720.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IntegrationIntervals;

/// <summary>
/// Интервалы интегрирования мощности [с]
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum NetworkIntegrationIntervals : int
{
    Interval_60,
    Interval_120,
    Interval_180,
    Interval_300,
    Interval_600,
    Interval_900,
    Interval_1200,
    Interval_1800,
    Interval_3600,
}
