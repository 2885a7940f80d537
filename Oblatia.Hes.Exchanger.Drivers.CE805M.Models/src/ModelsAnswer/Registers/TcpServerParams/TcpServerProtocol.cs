using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers.TcpServerParams;

/// <summary>
/// Протокол, используемый для взаимодействия с сервером
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum TcpServerProtocol : byte
{
    /// <summary>
    /// CE-A (0x00)
    /// </summary>
    CE_A = 0x00
}
