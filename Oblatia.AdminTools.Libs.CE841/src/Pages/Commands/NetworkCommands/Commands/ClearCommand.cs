/*
 * Hidden from the command palette; NetworkCommandsPage executes it by writing
 * ST_PARAMETER_INITIALIZATION.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Commands.NetworkCommands.Commands;

public class ClearCommand : AtCommand
{
	public ClearCommand() : base("ClearCommand")
	{
		ShowInCommandPalette = false;
	}
}
