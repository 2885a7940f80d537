using System.ComponentModel;
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Codes are explicit and sparse, and the names do not always match the Description text.
/// Descriptions hold display labels, while JSON uses the member names.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum Ce805mMeterType : byte
{
    /// <summary>
    /// Zero has no Description, so any lookup by Description finds nothing for it.
    /// </summary>
    None = 0x00,

    /// <summary>
    /// CE301B-1
    /// </summary>
    [Description("CE301B-1")]
    Ce301V4ToV7 = 0x05,

    /// <summary>
    /// CE303B-1
    /// </summary>
    [Description("CE303B-1")]
    Ce303V4ToV7 = 0x07,

    /// <summary>
    /// CE304B
    /// </summary>
    [Description("CE304B")]
    Ce304 = 0x09,

    /// <summary>
    /// CE102-R5.x
    /// </summary>
    [Description("CE102-R5.x")]
    Ce102R5S6S7R8R8Q = 0x10,

    /// <summary>
    /// TSE6850-M
    /// </summary>
    [Description("TSE6850-M")]
    Tse6850M = 0x13,

    /// <summary>
    /// CE102-S7/J.3
    /// </summary>
    [Description("CE102-S7/J.3")]
    Ce102S7JV6 = 0x14,

    /// <summary>
    /// ПРТ-106
    /// </summary>
    [Description("ПРТ-106")]
    Tem106 = 0x15,

    /// <summary>
    /// CE201B
    /// </summary>
    [Description("CE201B")]
    Ce201V8 = 0x16,

    /// <summary>
    /// CE102M-S7/J.3
    /// </summary>
    [Description("CE102M-S7/J.3")]
    Ce102S7JV10 = 0x17,

    /// <summary>
    /// CE306B
    /// </summary>
    [Description("CE306B")]
    Ce306V10 = 0x18,

    /// <summary>
    /// CE201B v21 +
    /// </summary>
    [Description("CE201B v21 +")]
    Ce201V21Plus = 0x19,

    /// <summary>
    /// CE301B-1.8+
    /// </summary>
    [Description("CE301B-1.8+")]
    Ce301V8Plus = 0x1A,

    /// <summary>
    /// CE303B-1.8+
    /// </summary>
    [Description("CE303B-1.8+")]
    Ce303V8Plus = 0x1B,

    /// <summary>
    /// CE208-х (ДЛП)
    /// </summary>
    [Description("CE208-х (ДЛП)")]
    Ce208Dlp = 0x1C,

    /// <summary>
    /// CE205-x (ДЛП)
    /// </summary>
    [Description("CE205-x (ДЛП)")]
    Ce205 = 0x1D,

    /// <summary>
    /// CE305-x (ДЛП)
    /// </summary>
    [Description("CE305-x (ДЛП)")]
    Ce305 = 0x1E,


    /// <summary>
    /// Меркурий 102.М (ДЛП)
    /// </summary>
    [Description("Меркурий 102.М (ДЛП)")]
    Ce102M = 0x1F,

    /// <summary>
    /// CE826
    /// </summary>
    [Description("CE826")]
    Ce826 = 0x20,

    /// <summary>
    /// CE208-х (SMP)
    /// </summary>
    [Description("CE208-х (SMP)")]
    Ce208Smp = 0x21,

    /// <summary>
    /// CE308-х (SMP)
    /// </summary>
    [Description("CE308-х (SMP)")]
    Ce308Smp = 0x22,

    /// <summary>
    /// CE208-х (IEC)
    /// </summary>
    [Description("CE208-х (IEC)")]
    Ce208Iec = 0x23,

    /// <summary>
    /// CE308-х (IEC)
    /// </summary>
    [Description("CE308-х (IEC)")]
    Ce308Iec = 0x24,


    /// <summary>
    /// CE308-х (ДЛП)
    /// </summary>
    [Description("CE308-х (ДЛП)")]
    Ce308Dlp = 0x25,

    /// <summary>
    /// CE208-х (DLMS)
    /// </summary>
    [Description("CE208-х (DLMS)")]
    Ce208Dlms = 0x26,

    /// <summary>
    /// CE308-х (DLMS)
    /// </summary>
    [Description("CE308-х (DLMS)")]
    Ce308Dlms = 0x27,

    /// <summary>
    /// CE102-R5.1
    /// </summary>
    [Description("CE102-R5.1")]
    Ce102R51 = 0x28,

    /// <summary>
    /// CE307-R33
    /// </summary>
    [Description("CE307-R33")]
    Ce307R33 = 0x29,

    /// <summary>
    /// CE208-х (СПОДЭС)
    /// </summary>
    [Description("CE208-х (СПОДЭС)")]
    Ce208Spds = 0x2A,

    /// <summary>
    /// CE308-х (СПОДЭС)
    /// </summary>
    [Description("CE308-х (СПОДЭС)")]
    Ce308Spds = 0x2B,

    /// <summary>
    /// Миртек-1Ф
    /// </summary>
    [Description("Миртек-1Ф")]
    Mirtek1F = 0x2C,

    /// <summary>
    /// Миртек-3Ф
    /// </summary>
    [Description("Миртек-3Ф")]
    Mirtek3F = 0x2D,

    /// <summary>
    /// CE207-х (SMP)
    /// </summary>
    [Description("CE207-х (SMP)")]
    Ce207Smp = 0x2E,

    /// <summary>
    /// CE307-х (SMP)
    /// </summary>
    [Description("CE307-х (SMP)")]
    Ce307Smp = 0x2F,

    /// <summary>
    /// Modbus device
    /// </summary>
    [Description("Modbus device")]
    ModbusDevice = 0x30,

    /// <summary>
    /// CE207-х (СПОДЭС)
    /// </summary>
    [Description("CE207-х (СПОДЭС)")]
    Ce207Spds = 0x31,

    /// <summary>
    /// CE307-х (СПОДЭС)
    /// </summary>
    [Description("CE307-х (СПОДЭС)")]
    Ce307Spds = 0x32,

    /// <summary>
    /// Атом-1
    /// </summary>
    [Description("Атом-1")]
    Atom1 = 0x33,

    /// <summary>
    /// Атом-3
    /// </summary>
    [Description("Атом-3")]
    Atom3 = 0x34,

    /// <summary>
    /// Меркурий 100
    /// </summary>
    [Description("Меркурий 100")]
    Ce100 = 0x35,

    /// <summary>
    /// Меркурий 300
    /// </summary>
    [Description("Меркурий 300")]
    Ce300 = 0x36,


    /// <summary>
    /// CE208-х (ByLink/SMP)
    /// </summary>
    [Description("CE208-х (ByLink/SMP)")]
    Ce208BySmp = 0x37,

    /// <summary>
    /// CE318-х (ByLink/SMP)
    /// </summary>
    [Description("CE318-х (ByLink/SMP)")]
    Ce318BySmp = 0x38,

    /// <summary>
    /// КАСКАД1.1 (Modbus)
    /// </summary>
    [Description("КАСКАД1.1 (Modbus)")]
    Kaskad11Modbus = 0x39,

    /// <summary>
    /// Repeater
    /// </summary>
    [Description("Repeater")]
    Repeater = 0x3A,

    /// <summary>
    /// DLMS (однофазный счётчик)
    /// </summary>
    [Description("DLMS (однофазный счётчик)")]
    DlmsSinglePhaseMeter = 0x3B,

    /// <summary>
    /// DLMS (трехфазный счётчик)
    /// </summary>
    [Description("DLMS (трехфазный счётчик)")]
    DlmsThreePhaseMeter = 0x3C,

    /// <summary>
    /// КАСКАД1.1 (Сподес)
    /// </summary>
    [Description("КАСКАД1.1 (Сподес)")]
    Kaskad11Spodes = 0x3D,

    /// <summary>
    /// CE207-х (SMP/М)
    /// </summary>
    [Description("CE207-х (SMP/М)")]
    Ce207Smpm = 0x3E,

    /// <summary>
    /// CE307-х (SMP/М)
    /// </summary>
    [Description("CE307-х (SMP/М)")]
    Ce307Smpm = 0x3F,

    /// <summary>
    /// CE210 (ДЛМС)
    /// </summary>
    [Description("CE210 (ДЛМС)")]
    Ce210 = 0x40,

    /// <summary>
    /// CE310 (ДЛМС)
    /// </summary>
    [Description("CE310 (ДЛМС)")]
    Ce310 = 0x41,

    /// <summary>
    /// CE208-х (ByLink/СПОДЭС)
    /// </summary>
    [Description("CE208-х (ByLink/СПОДЭС)")]
    Ce208BySpodes = 0x42,

    /// <summary>
    /// CE318-х (ByLink/СПОДЭС)
    /// </summary>
    [Description("CE318-х (ByLink/СПОДЭС)")]
    Ce318BySpodes = 0x43
}
