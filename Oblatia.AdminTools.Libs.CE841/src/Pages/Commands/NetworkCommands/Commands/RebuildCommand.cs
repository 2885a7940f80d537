/*
 * Command kept out of the command palette; NetworkCommandsPage executes it by writing
 * ST_START_NETWORK_REBUILDING.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Commands.NetworkCommands.Commands;

public class RebuildCommand : AtCommand
{
    public RebuildCommand() : base("RebuildCommand")
    {
        ShowInCommandPalette = false;
    }
}
