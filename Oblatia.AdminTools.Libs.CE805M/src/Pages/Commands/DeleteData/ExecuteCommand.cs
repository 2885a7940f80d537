/*
 * A command registered under the name "ExecuteCommand" and hidden from the command palette.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Commands.DeleteData
{
    public class ExecuteCommand : AtCommand
    {
        public ExecuteCommand()
            : base("ExecuteCommand")
        {
            ShowInCommandPalette = false;
        }
    }
}
