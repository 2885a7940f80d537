/*
 * Defines the set-time command with a localized caption and description and the save-clock icon.
 */
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.DataModel;


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Information.GroupDateTime.Commands
{
    public class SetTimeCommand : AtCommand
    {
        public SetTimeCommand(ICEStringLocalizer localizer)
            : base("SetTimeCommand")
        {
            _caption = localizer["AT_COMMAND_SET_TIME"];
            Description = localizer["AT_COMMAND_SET_TIME_DESCRIPTION"];
            CommandIcon = Oblatia.AdminTools.SharedResources.Properties.Resources.ICONS_SAVE_CLOCK;
            // ConfirmationRequired is not set here, unlike in CorrectTimeCommand, so it keeps
            // whatever AtCommand gives it; a dialog symbol is still supplied.
            ConfirmationDialogSymbol = "Meters.Dialogs.SetTime";
        }
    }
}
