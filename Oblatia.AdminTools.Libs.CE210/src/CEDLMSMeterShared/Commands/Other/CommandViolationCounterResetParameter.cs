/*
 * Registers the violation-counter reset command. Through the base editor switch this command type
 * gets the two-item list box for choosing duration or count.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.Other;

[AtLibraryKey("AT_COMMAND_VIOLATION_COUNER_RESET")]
public class CommandViolationCounterResetParameter : CommandsOtherParameter
{
    public CommandViolationCounterResetParameter(ICEStringLocalizer localizer, DeviceVersion version)
        : base(localizer, version, "COMMAND_VIOLATION_COUNER_RESET")
    {
    }
}
