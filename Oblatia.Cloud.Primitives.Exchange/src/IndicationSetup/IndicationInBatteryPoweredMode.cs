using System;
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// Flags set stored as comma-separated names in JSON. Bit 0x02 has no name, so a value holding it
/// is written as a number instead.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
[Flags]
public enum IndicationInBatteryPoweredMode : ushort
{
    /// <summary>
    /// LcdTest is 0x80 (bit 7), the widest bit, so the whole set fits in one byte of the ushort.
    /// </summary>
    Wai = 0b_00_0000001,
    Wri = 0b_00_0000100,
    Wre = 0b_00_0001000,

    /// <summary>
    /// Дата и время
    /// </summary>
    ClockDateTime = 0b_00_0010000,

    /// <summary>
    /// Область исполнения и номер клиента
    /// </summary>
    ScopeAndCustomerNumber = 0b_00_0100000,

    /// <summary>
    /// Заводской номер счетчика
    /// </summary>
    MeterSerialNumber = 0b_00_1000000,

    /// <summary>
    /// Тест ЖКИ
    /// </summary>
    LcdTest = 0b_00_10000000,
}
