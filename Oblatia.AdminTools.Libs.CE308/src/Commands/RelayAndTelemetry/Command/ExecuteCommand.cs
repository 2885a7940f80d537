/*
 * Declares a command named after its class, of the Applied type, with a caption from the string
 * localizer.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Commands.RelayAndTelemetry.Command
{
    public  class ExecuteCommand : AtCommand
    {
        public ExecuteCommand() : base(nameof(ExecuteCommand), AtCommandType.Applied)
        {
            _caption = Main.StringLocalizer["AT_COMMAND_EXECUTE"];
        }
    }

}
