/*
 * Registers the magnetic-field clearing command under its library key. The base class provides the
 * caption, and its editor switch leaves this command without a value editor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_CLEARING_MAGNETIC_FIELD")]
public class CommandClearMagneticFieldParameter : CommandsOtherParameter
{
    public CommandClearMagneticFieldParameter(ICEStringLocalizer localizer, DeviceVersion version)
        : base(localizer, version, "COMMAND_CLEARING_MAGNETIC_FIELD")
    {
    }
}
