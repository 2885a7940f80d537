/*
 * Command kept out of the command palette; NetworkCommandsPage executes it by writing
 * ST_PING_TEST.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Commands.NetworkCommands.Commands;

public class PingTestCommand : AtCommand
{
    public PingTestCommand() : base("PingTestCommand")
    {
        ShowInCommandPalette = false;
    }
}
