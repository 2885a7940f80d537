/*
 * Declares a command that stays out of the command palette; the sending page's button runs it
 * instead.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Commands.SendingCommands.Commands
{
	public class SendCommand : AtCommand
	{
		public SendCommand() : base("SendCommand")
		{
			ShowInCommandPalette = false;
		}
	}
}
