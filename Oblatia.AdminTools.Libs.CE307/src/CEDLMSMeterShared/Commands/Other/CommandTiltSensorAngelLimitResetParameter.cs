/*
 * Command parameter for the tilt-sensor limit reset, found by its library key; the base class
 * captions it from the command key and attaches no value editor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET")]
public class CommandTiltSensorAngelLimitResetParameter : CommandsOtherParameter
{
    public CommandTiltSensorAngelLimitResetParameter(ICEStringLocalizer localizer, DeviceVersion version)
        : base(localizer, version, "COMMAND_TILT_SENSOR_ANGEL_LIMIT_RESET")
    {
    }
}
