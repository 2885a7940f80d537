/*
 * Threshold group numbers sit in the high nibble of a byte, so group n is n times 0x10 and the low
 * nibble stays zero.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ThresholdGroup : byte
{
    None = 0x00,
    ThresholdGroup1 = 0x10,
    ThresholdGroup2 = 0x20,
    ThresholdGroup3 = 0x30,
    ThresholdGroup4 = 0x40,
    ThresholdGroup5 = 0x50,
    ThresholdGroup6 = 0x60,
    ThresholdGroup7 = 0x70,
    ThresholdGroup8 = 0x80,
    ThresholdGroup9 = 0x90,
    /// <summary>
    /// 10 × 0x10 = 0xA0, which is 160.
    /// </summary>
    ThresholdGroup10 = 0xA0
}
