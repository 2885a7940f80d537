/*
 * Defines the correct-time command. It fills the caption, description and clock-update icon from
 * the localizer and shared resources, marks the command as needing confirmation, and names the
 * Meters.Dialogs.CorrectTime dialog.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupDateTime.Commands
{
    public class CorrectTimeCommand : AtCommand
    {
        public CorrectTimeCommand(ICEStringLocalizer localizer) : base("CorrectTimeCommand")
        {
            _caption = localizer["AT_COMMAND_CORRECT_TIME"];
            Description = localizer["AT_COMMAND_CORRECT_TIME_DESCRIPTION"];
            CommandIcon = Oblatia.AdminTools.SharedResources.Properties.Resources.ICONS_UPDATE_CLOCK;
            ConfirmationRequired = true;
            ConfirmationDialogSymbol = "Meters.Dialogs.CorrectTime";
        }
    }
}
