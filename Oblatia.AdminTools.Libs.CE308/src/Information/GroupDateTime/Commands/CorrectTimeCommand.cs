/*
 * Defines a button-click command named CorrectTimeCommand whose caption and description come from
 * the string localizer at construction.
 */
namespace Oblatia.AdminTools.Libs.CE308.Pages.Information.GroupDateTime.Commands;


public class CorrectTimeCommand : AtDataModel.AtCommand
{
	public CorrectTimeCommand() : base("CorrectTimeCommand", AtDataModel.AtCommandType.ButtonClick)
	{
		_caption = Main.StringLocalizer["AT_COMMAND_CORRECT_TIME"];
		base.Description = Main.StringLocalizer["AT_COMMAND_CORRECT_TIME_DESCRIPTION"];
	}
}
