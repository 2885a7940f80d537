/*
 * Registers the current-capture command under its library key. CommandsOtherParameter supplies the
 * caption, and its editor switch gives this command no value editor.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_CURRENT_CAPTURE")]
public class CommandCurrentCaptureParameter : CommandsOtherParameter
{
    public CommandCurrentCaptureParameter(ICEStringLocalizer localizer, DeviceVersion version)
        : base(localizer, version, "COMMAND_CURRENT_CAPTURE")
    {
    }
}
