/*
 * Declares the tilt-sensor angle-limit reset command. COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET is its
 * caption key and maps to no value editor, and FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET is its HES state
 * key.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    [AtLibraryKey("AT_COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_TILT_SENSOR_ANGEL_LIMIT_RESET")]
    public class CommandTiltSensorAngelLimitResetParameter : CommandsOtherParameter
    {
        public CommandTiltSensorAngelLimitResetParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, DataModel.DeviceVersion version)
            : base(localizer, version, "COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET")
        {
        }
    }
}
