/*
 * Profile averaging interval choices, serialized to JSON by member name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.ProfileConfiguration
{
  [JsonConverter(typeof(JsonStringEnumConverter))]
  public enum ProfileAveragingInterval
  {
    /// <summary>
    /// Integer values are positions counted from 0, so Interval_300 casts to 3, not 300.
    /// </summary>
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
}
