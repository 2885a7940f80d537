using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GSMMODULE_WORKMODE;

/// <summary>
/// Codes are sparse device values: 0x02, 0x07, 0x0C.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum OperatingMode : byte
{
    /// <summary>
    /// GSM переведён в режим коммутации каналов (CSD)
    /// </summary>
    CSD = 0x02,
    /// <summary>
    /// GSM переведён в режим пакетной передачи данных (GPRS, режим «клиент») (GSM-клиент)
    /// </summary>
    GPRSClient = 0x07,

    /// <summary>
    /// GSM переведён в режим пакетной передачи данных (GPRS, режим «сервер») (GSM-сервер)
    /// </summary>
    GPRSServer = 0x0C
}
