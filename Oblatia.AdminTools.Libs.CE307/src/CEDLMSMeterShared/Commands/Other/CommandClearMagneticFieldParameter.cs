/*
 * Command parameter for clearing the magnetic field, found by its library key;
 * CommandsOtherParameter captions it from the command key and attaches no value editor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_CLEARING_MAGNETIC_FIELD")]
public class CommandClearMagneticFieldParameter : CommandsOtherParameter
{
    public CommandClearMagneticFieldParameter(ICEStringLocalizer localizer, DeviceVersion version) : base(localizer,
        version, "COMMAND_CLEARING_MAGNETIC_FIELD")
    {
    }
}
