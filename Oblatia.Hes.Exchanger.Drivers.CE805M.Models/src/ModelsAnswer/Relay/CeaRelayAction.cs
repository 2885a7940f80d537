using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;

/// <summary>
/// Возможные управляющие команды (коды) для РЭМ
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum CeaRelayAction : byte
{
    /// <summary>
    /// Action codes are separate from the result codes. For example, TurnOffRelay2 is 0x01, while
    /// the matching result Relay2TurnedOff is 0x04.
    /// </summary>
    CancelPreviousCommand = 0x00,
    TurnOffRelay2 = 0x01,
    TurnOnPermitTurnOnRelay2 = 0x02,   // Разрешить включение реле 2
    TurnOnPermitTurnOnRelay1  = 0x03,   // Разрешить включение реле 1
    TurnOffRelay1 = 0x04,
    TurnOffLoadRelay = 0x05,
    TurnOnLoadRelay = 0x06,
    TurnOffSignalingRelay = 0x07,
    TurnOnSignalingRelay = 0x08
}
