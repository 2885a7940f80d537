/*
 * Holds the eight accounting groups as a byte bit mask, one bit per group. All equals 0xFF, and
 * AG1|AG3 gives 0x05.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

/// <summary>
/// Группы учёта (Accounting groups)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
[Flags]
public enum AccountingGroupFlags : byte
{
    None = 0,
    AG1 = 1 << 0,
    AG2 = 1 << 1,
    AG3 = 1 << 2,
    AG4 = 1 << 3,
    AG5 = 1 << 4,
    AG6 = 1 << 5,
    AG7 = 1 << 6,
    AG8 = 1 << 7,
    All = AG1 | AG2 | AG3 | AG4 | AG5 | AG6 | AG7 | AG8
}
