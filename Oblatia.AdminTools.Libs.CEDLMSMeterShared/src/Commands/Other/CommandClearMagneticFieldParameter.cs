/*
 * Declares the clear-magnetic-field command for CommandsOtherParameter.
 * COMMAND_CLEARING_MAGNETIC_FIELD is its caption key and selects no value editor, so the command
 * carries no input.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other
{
    [AtLibraryKey("AT_COMMAND_CLEARING_MAGNETIC_FIELD")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_CLEARING_MAGNETIC_FIELD")]
    public class CommandClearMagneticFieldParameter : CommandsOtherParameter
    {
        public CommandClearMagneticFieldParameter(Hes.Exchanger.Core.ICEStringLocalizer localizer, DataModel.DeviceVersion version)
            : base(localizer, version, "COMMAND_CLEARING_MAGNETIC_FIELD")
        {
        }
    }
}
