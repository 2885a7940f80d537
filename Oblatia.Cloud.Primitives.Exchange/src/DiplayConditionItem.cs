/*
 * Display condition items with fixed integer values, serialized to JSON by member name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange
{
  [JsonConverter(typeof(JsonStringEnumConverter))]
  public enum DiplayConditionItem
  {
    SynchronizationClockByButtonsProhibition = 4,
    SetClockByGpsPermission = 12
  }
}
