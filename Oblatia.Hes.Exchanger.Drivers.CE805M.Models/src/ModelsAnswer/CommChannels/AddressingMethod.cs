/*
 * Byte-coded addressing methods that are serialized to JSON by member name. Their values run from
 * 0 to 2 in declared order.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum AddressingMethod : byte
    {
        AddressList,
        PlugAndPlay,
        Combined,
    }
}
