/*
 * Defines the set-time command for the date and time group, built like the correct-time command
 * but with its own text keys, the save-clock icon and its own dialog.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.SharedResources.Properties;
using static Oblatia.AdminTools.Libs.CE805M.Main;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Information.GroupDateTime.Commands
{
    public class SetTimeCommand : AtCommand
    {
        public SetTimeCommand() : base("SetTimeCommand")
        {
            _caption = StringLocalizer["AT_COMMAND_SET_TIME"];
            Description = StringLocalizer["AT_COMMAND_SET_TIME_DESCRIPTION"];
            CommandIcon = Resources.ICONS_SAVE_CLOCK;
            ConfirmationRequired = true;
            // Differs from the correct-time command's dialog symbol.
            ConfirmationDialogSymbol = "Meters.Dialogs.SetTime";
        }
    }
}
