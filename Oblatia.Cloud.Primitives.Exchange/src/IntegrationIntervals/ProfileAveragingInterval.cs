/*
 * Averaging intervals as ordinal codes 0 to 11, with seconds only in the name; with 240 included,
 * Interval_300 is 4 here, not 3.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IntegrationIntervals;

/// <summary>
/// Интервалы интегрирования мощности [с]
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ProfileAveragingInterval : int
{
    Interval_60,
    Interval_120,
    Interval_180,
    Interval_240,
    Interval_300,
    Interval_360,
    Interval_600,
    Interval_720,
    Interval_900,
    Interval_1200,
    Interval_1800,
    Interval_3600,
}
