using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS;

/// <summary>
/// Selects which CSD setting is read or written. CommunicationProtocol takes values of the enum
/// with the same name.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum CsdParameterCode : byte
{
    /// <summary>
    /// Период перезагрузки
    /// </summary>
    RestartPeriod = 0x00,
    /// <summary>
    /// Перезагружать при разъединении после сеанса
    /// </summary>
    RestartOnDisconnect = 0x01,

    /// <summary>
    /// Таймаут неактивности для перезагрузки
    /// </summary>
    InactivityRestartTimeout = 0x02,
    /// <summary>
    /// Протокол коммуникации
    /// </summary>
    CommunicationProtocol = 0x03
}
