/*
 * Base for the commands in the page's editable group. It stores a command type and builds two
 * values: a read-only text with the localized command name, and a selection whose editor depends
 * on the type. CommandPage.Exchange reads the selection and switches on CommandType to build the
 * argument.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Commands
{
    public abstract class CommandsOtherParameter : Parameter
    {
        /// <summary>
        /// It must equal one of the literal strings used here and in CommandPage.Exchange. It also
        /// serves as the localizer key for the displayed name.
        /// </summary>
        public string CommandType { get; }
        public CommandsOtherParameter(ICEStringLocalizer localizer, string commandType)
        {
            CommandType = commandType;

            // Both list boxes are built for every instance, but only the one chosen by commandType
            // is attached.
            var typesViolationCounterReset = Editor.CreateCommonListBox(
                localizer["COMMAND_VIOLATION_COUNER_RESET_Duration"],
                localizer["COMMAND_VIOLATION_COUNER_RESET_Count"]
            );

            var initiativeOtputMessages_8_13 = Editor.CreateCommonListBox(
                localizer["INITIATIVE_MESSAGE_SELF_DIAGNOSTIC_LOG_EVENT"],
                localizer["INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION"],
                localizer["INITIATIVE_MESSAGE_NETWORK_QUALITY_PARAMETERS_LOG_EVENT"],
                localizer["INITIATIVE_MESSAGE_MAGNETIC_FIELD_EFFECT"],
                localizer["INITIATIVE_MESSAGE_TERMINAL_COVER_OPEN"],
                localizer["INITIATIVE_MESSAGE_CASE_OPEN"],
                localizer["INITIATIVE_MESSAGE_ACTIVE_POWER_LIMIT_EXCEED"],
                localizer["INITIATIVE_MESSAGE_THE_PROGRAMMING_LOG_EVENT"],
                localizer["INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION_MORE_10_HOURS"]
            );

            Visible = true;
            // Exchange runs the command only after State becomes PROFILE_READ.
            State = ParStates.NEED_EXCH;
            ParType = ParTypes.ENUM;
            Editable = true;

            // Values[1] starts with a null Value. Commands without arguments, and any unknown
            // commandType, get a null editor.
            Values = new ObservableCollection<ParValue>
            {
                 new ParValue()
                 {
                     EditorObj = Editor.CreateCommonTextEditor(),
                     Editable = false,
                     Value = localizer[commandType]
                 },
                   new ParValue()
                   {
                     EditorObj = commandType switch
                    {
                        "COMMAND_VIOLATION_COUNER_RESET" => typesViolationCounterReset,
                        "COMMAND_CURRENT_CAPTURE" => null,
                        "COMMAND_CRIMP_ELECTRONIC_SEALS" => null,
                        "COMMAND_CLEARING_MAGNETIC_FIELD" => null,
                        "COMMAND_RESET_INITIATIVE_OTPUT_MESSAGES" => initiativeOtputMessages_8_13,
                        _ => null
                    },
                    Value = null
                   }
            };
        }
    }
}
