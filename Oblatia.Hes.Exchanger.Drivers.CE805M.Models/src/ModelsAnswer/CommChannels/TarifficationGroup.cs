/*
 * Byte-coded tariffication groups that are serialized to JSON by member name. None is 0, so each
 * GroupN has the value N.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum TarifficationGroup : byte
    {
        None,
        Group1,
        Group2,
        Group3,
        Group4,
        Group5,
        Group6,
        Group7,
        Group8,
    }
}
