/*
 * Violation-counter reset row; the base switch gives its second value the two-item list box of
 * duration and count.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE207.Pages.Commands;

[AtLibraryKeyAttribute("AT_COMMAND_VIOLATION_COUNER_RESET")]
public class CommandViolationCounterResetParameter : CommandsOtherParameter
{
    public CommandViolationCounterResetParameter() : base("COMMAND_VIOLATION_COUNER_RESET") { }
}
