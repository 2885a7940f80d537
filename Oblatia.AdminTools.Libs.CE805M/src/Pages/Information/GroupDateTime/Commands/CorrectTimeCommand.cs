/*
 * Defines the correct-time command for the date and time group: localized caption and description,
 * the update-clock icon, and a required confirmation step.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.SharedResources.Properties;
using static Oblatia.AdminTools.Libs.CE805M.Main;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupDateTime.Commands
{
    public class CorrectTimeCommand : AtCommand
    {
        public CorrectTimeCommand() : base("CorrectTimeCommand")
        {
            _caption = StringLocalizer["AT_COMMAND_CORRECT_TIME"];
            Description = StringLocalizer["AT_COMMAND_CORRECT_TIME_DESCRIPTION"];
            CommandIcon = Resources.ICONS_UPDATE_CLOCK;
            ConfirmationRequired = true;
            // Names the confirmation dialog tied to this command.
            ConfirmationDialogSymbol = "Meters.Dialogs.CorrectTime";
        }
    }
}
