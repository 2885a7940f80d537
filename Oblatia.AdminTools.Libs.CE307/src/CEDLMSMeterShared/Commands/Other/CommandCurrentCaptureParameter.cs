/*
 * Command parameter for current capture, found by its library key; the base class captions it from
 * the command key and attaches no value editor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_CURRENT_CAPTURE")]
public class CommandCurrentCaptureParameter : CommandsOtherParameter
{
    public CommandCurrentCaptureParameter(ICEStringLocalizer localizer, DeviceVersion version) : base(localizer, version, "COMMAND_CURRENT_CAPTURE")
    {
    }
}
