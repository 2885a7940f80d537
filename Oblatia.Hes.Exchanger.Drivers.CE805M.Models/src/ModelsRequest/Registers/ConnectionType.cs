using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Codes jump from 0x02 to 0x0A and from 0x0D to 0x10, so values in the gaps convert to no named
/// member.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ConnectionType : byte
{
    /// <summary>
    /// Нет
    /// </summary>
    None = 0x00,

    /// <summary>
    /// Прямое подключение
    /// </summary>
    Direct = 0x01,
    /// <summary>
    /// Модем хейес
    /// </summary>
    HayesModem = 0x02,

    /// <summary>
    /// CE831C103
    /// </summary>
    CE831C103 = 0x0A,
    /// <summary>
    /// Маршрутизатор Nero3
    /// </summary>
    Nero3Router = 0x0B,
    /// <summary>
    /// Интерфейсный блок PLC-CE838/839
    /// </summary>
    PLC_CE838_839 = 0x0C,

    /// <summary>
    /// Интерфейсный блок CE850
    /// </summary>
    CE850 = 0x0D,

    /// <summary>
    /// Маршрутизатор CE860
    /// </summary>
    CE860 = 0x10
}
