using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CipsLog;

/// <summary>
/// Типы CIPS-журналов (записей в бортовой памяти), доступных через HDLC-команды 0x5048, 0x530E и 0x5610
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum CipsLogType : byte
{
    /// <summary>
    /// Чтение журнала контура защиты
    /// </summary>
    CIPS_PROTECTION_CONTOUR = 0x00,

    /// <summary>
    /// Чтение журнала состояния линий контроля
    /// </summary>
    CIPS_PROTECTION_LINE = 0x01,

    /// <summary>
    /// Чтение журнала проверки подлинности
    /// </summary>
    CIPS_AUTHENTICATION = 0x02,

    /// <summary>
    /// Чтение журнала ключей
    /// </summary>
    CIPS_KEYS = 0x03,
}
