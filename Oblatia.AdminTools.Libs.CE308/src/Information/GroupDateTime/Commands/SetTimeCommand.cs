/*
 * Defines a date-time-input command named SetTimeCommand, taking its localized caption and
 * description when constructed.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupDateTime.Commands;

public class SetTimeCommand : AtDataModel.AtCommand
{
	public SetTimeCommand() : base("SetTimeCommand", AtDataModel.AtCommandType.DateTimeInput)
	{
		_caption = Main.StringLocalizer["AT_COMMAND_SET_TIME"];
		base.Description = Main.StringLocalizer["AT_COMMAND_SET_TIME_DESCRIPTION"];
	}
}
