/*
 * Registers the violation counter reset command under AT_COMMAND_VIOLATION_COUNER_RESET with
 * FUNC_VIOLATION_COUNTERS_RESET. Its second value uses the duration/count list box, and Exchange
 * turns that selection into a ViolationCountersDTO.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Commands
{
    [AtLibraryKey("AT_COMMAND_VIOLATION_COUNER_RESET")]
    [AtMeta<string>("HES_FUNC_NAME", "FUNC_VIOLATION_COUNTERS_RESET")]
    public class CommandViolationCounterResetParameter : CommandsOtherParameter
    {
        public CommandViolationCounterResetParameter(ICEStringLocalizer localizer) : base(localizer, "COMMAND_VIOLATION_COUNER_RESET")
        {
        }
    }
}
