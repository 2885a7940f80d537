/*
 * Byte-coded interface types that are serialized to JSON by member name. RS232 is 0 and TCP is 4.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum InterfaceType : byte
    {
        RS232,
        RS485_1,
        RS485_2,
        MeterCommunicationModule,
        TCP
    }
}
