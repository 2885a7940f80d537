/*
 * Maps the one-byte meter type code read from the device to a named meter model. With the string
 * converter, the value is written to JSON as that name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum MeterType : byte
{
    /// <summary>
    /// Неизвестный счётчик
    /// </summary>
    None = 0x00,
    /// <summary>
    /// The codes are sparse, and bytes such as 0x01 to 0x04, 0x06 and 0x08 have no member. The
    /// string converter writes such unnamed values as numbers.
    /// </summary>
    CE301_v4_7 = 0x05,
    CE303_v4_7 = 0x07,
    CE304 = 0x09,
    CE102_R5_S6_S7_R8_R8Q = 0x10,
    CE6850M_v1_6_2_2 = 0x13,
    CE102_S7_J_v6 = 0x14,
    TEM_106 = 0x15,
    CE201_v8 = 0x16,
    CE102_S7_J_v10 = 0x17,
    CE306_v10 = 0x18,
    CE201_v21_plus = 0x19,
    CE301_v8_plus = 0x1A,
    CE303_v8_plus = 0x1B,
    CE208_DLP = 0x1C,
    CE205 = 0x1D,
    CE305 = 0x1E,
    CE102M = 0x1F,
    CE826 = 0x20,
    CE208_SMP = 0x21,
    CE308_SMP = 0x22,
    CE208_IEC = 0x23,
    CE308_IEC = 0x24,
    CE308_DLP = 0x25,
    CE208_DLMS = 0x26,
    CE308_DLMS = 0x27,
    CE102_R5_1 = 0x28,
    CE307_R33 = 0x29,
    CE208_SPODES = 0x2A,
    CE308_SPODES = 0x2B,
    Mirtek_1_phase = 0x2C,
    Mirtek_3_phase = 0x2D,
    CE207_SMP = 0x2E,
    CE307_SMP = 0x2F,
    Modbus_Device = 0x30,
    CE207_SPODES = 0x31,
    CE307_SPODES = 0x32,
    Atom_1 = 0x33,
    Atom_3 = 0x34,
    CE100 = 0x35,
    /// <summary>
    /// This name begins with Cyrillic letters rather than Latin "CE". Matching it by the text
    /// "CE300", in code or in JSON, will not find it.
    /// </summary>
    СЕ300 = 0x36,
    CE208BY_SMP = 0x37,
    CE318BY_SMP = 0x38,
    Kaskad_11 = 0x39,
    Retranslator = 0x3A,
    /// <summary>
    /// The codes jump from 0x3A to 0x40, so 0x3B to 0x3F have no name.
    /// </summary>
    CE210 = 0x40,
    CE310 = 0x41,
    CE208BY_SPODES = 0x42,
    CE318BY_SPODES = 0x43
}
