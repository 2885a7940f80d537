/*
 * Maps the one-byte task type to a name. Absent (0) means no task, and codes 0x06 to 0x0B and 0x0D
 * have no member.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

/// <summary>
/// Типы заданий (TaskType)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum TaskType : byte
{
    Absent = 0x00,
    ProfileCollection = 0x01,
    JournalsCollection = 0x02,
    TimeSync = 0x03,
    SelfTest = 0x04,
    MWDIParametersCorrection = 0x05,
    DailyDataCollection = 0x0C,
    IDCSState = 0x0E
}
