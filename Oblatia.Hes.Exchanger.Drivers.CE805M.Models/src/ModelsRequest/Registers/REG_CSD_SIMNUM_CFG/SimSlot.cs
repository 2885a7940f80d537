/*
 * Picks the SIM card slot as a zero-based byte, so SIM1 is 0 and SIM2 is 1.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_CSD_SIMNUM_CFG;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SimSlot : byte
{
    /// <summary>
    /// SIM1
    /// </summary>
    SIM1 = 0x00,
    /// <summary>
    /// SIM2
    /// </summary>
    SIM2 = 0x01
}
