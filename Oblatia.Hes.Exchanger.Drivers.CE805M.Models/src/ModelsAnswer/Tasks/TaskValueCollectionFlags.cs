using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

/// <summary>
/// Параметры которые требуется опрашивать задании (ValueCollectionFlags)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
[Flags]
public enum TaskValueCollectionFlags : byte
{
    /// <summary>
    /// Each parameter is one bit. Bits 5 and 6 are unused, and Relay is 0x80, so for example U_I_P
    /// | Relay is 0x84.
    /// </summary>
    None = 0,
    WAI = 1 << 0,          // 0x01
    WAE_WRI_WRE = 1 << 1,  // 0x02
    U_I_P = 1 << 2,        // 0x04
    Pp = 1 << 3,           // 0x08
    Pm_Qp_Qm = 1 << 4,     // 0x10
    Relay = 1 << 7         // 0x80
}
