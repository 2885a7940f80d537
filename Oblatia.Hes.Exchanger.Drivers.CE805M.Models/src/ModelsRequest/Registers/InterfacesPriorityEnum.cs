/*
 * Byte codes for which network interface takes priority, with 0 meaning none.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum InterfacesPriorityEnum : byte
{
    None = 0x00,
    Gprs3G = 0x01,
    Ethernet = 0x02,
}
