/*
 * Command parameter for resetting violation counters; its command key makes the base attach the
 * duration-or-count list box as the value editor.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_VIOLATION_COUNER_RESET")]
public class CommandViolationCounterResetParameter : CommandsOtherParameter
{
    public CommandViolationCounterResetParameter(ICEStringLocalizer localizer, DeviceVersion version) : base(localizer, version,
        "COMMAND_VIOLATION_COUNER_RESET")
    {
    }
}
