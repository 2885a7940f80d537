/*
 * Byte codes for the preferred network mode of the cellular module.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum PreferredMode : byte
{
    Auto = 0x02,
    Mode2G = 0x0D,
    Mode3G = 0x0E,
    Mode4G = 0x26
}
