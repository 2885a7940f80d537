/*
 * Loss integration intervals whose numeric value is the length in seconds, written in hex, so 0x3c
 * is 60 and 0xe10 is 3600.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IntegrationIntervals;

/// <summary>
/// Интервалы интегрирования потерь [с]
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum IntegrationIntervals : int
{
    Interval_60 = 0x3c,
    Interval_120 = 0x78,
    Interval_180 = 0xb4,
    Interval_240 = 0xf0,
    Interval_300 = 0x12c,
    Interval_360 = 0x168,
    Interval_600 = 0x258,
    Interval_720 = 0x2d0,
    Interval_900 = 0x384,
    Interval_1200 = 0x4b0,
    Interval_1800 = 0x708,
    Interval_3600 = 0xe10,
}
