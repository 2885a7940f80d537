using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// The RS-485 port numbers match their codes, and GSM takes 0.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum PhysInterfaceType : byte
{
    /// <summary>
    /// Модуль GSM
    /// </summary>
    GsmModule = 0,
    /// <summary>
    /// Физический СОМ - порт 1
    /// </summary>
    Rs485_1 = 1,
    /// <summary>
    /// Физический СОМ - порт 2
    /// </summary>
    Rs485_2 = 2,
    /// <summary>
    /// Модуль связи со счётчиком / Интерфейс USB
    /// </summary>
    MeterCommunicationModule = 3
}
