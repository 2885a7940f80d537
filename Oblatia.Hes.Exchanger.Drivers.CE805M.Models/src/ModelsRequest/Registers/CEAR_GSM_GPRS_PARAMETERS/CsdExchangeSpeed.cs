/*
 * Names the CSD exchange speed codes as sparse byte values, written to JSON by member name through
 * JsonStringEnumConverter.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum CsdExchangeSpeed : byte
{
    /// <summary>
    /// Zero is the enum's default value, so an unset field reads as Auto.
    /// </summary>
    Auto = 0,
    V32_9600 = 7,
    V34_9600 = 12,
    V34_14400 = 14,
    V34_28800 = 16,
    V34_33600 = 17,
    V120_9600 = 39,
    V120_14400 = 43,
    V120_28800 = 48,
    V120_56000 = 51,
    V110_9600 = 71,
    V110_14400 = 75,
    V110_28800_Or_X31FlagStuffing = 80,
    V110_38400_Or_X31FlagStuffing = 81,
    X31FlagStuffing_64000 = 84,
    BitTransparent_64000 = 116,
    Multimedia_64000 = 134
}
