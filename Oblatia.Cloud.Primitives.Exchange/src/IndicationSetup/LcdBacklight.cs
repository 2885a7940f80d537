using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup
{
    /// <summary>
    /// The zero value, OffWhenButtonsInactivity, is what an unset field holds.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum LcdBacklight : int
    {
        OffWhenButtonsInactivity,
        AlwaysOn,
        // names the indication page uses
        Off = OffWhenButtonsInactivity,
        On = AlwaysOn,
    }

    /// <summary>
    /// None = 0 is the default when nothing is set.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum LcdOperationModeWhenButtonsInactivity : int
    {
        None,
        JumpFrameProfileButton, // Переход к кадру "Профиль мощности"
        JumpFrameProfileAuto, // Автоматический переход к кадру "Профиль мощности",
        // names the indication page uses, in its list order
        Off = None,
        ToStartFrame = JumpFrameProfileButton,
        On = JumpFrameProfileAuto,
    }
}
