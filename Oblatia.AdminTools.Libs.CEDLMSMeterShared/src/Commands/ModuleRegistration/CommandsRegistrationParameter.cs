/*
 * Defines the measuring-modules registration command as a write-only, non-editable parameter with
 * no values. The command to run comes from its HES_STATE_KEY attribute, which
 * CommandsRegistrationParameterGroup reads once the parameter is marked for writing.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.ModuleRegistration
{
    [AtLibraryKey("AT_COMMAND_MEASURING_MODULES_REGISTRATION")]
    [AtMeta<string>("HES_STATE_KEY", "FUNC_MEASURING_MODULES_REGISTRATION")]
    [AtCaptionLocalizationKey("COMMAND_MeasuringModulesRegistration")]
    public class CommandsRegistrationParameter : CommonParameter
    {
        public CommandsRegistrationParameter(ICEStringLocalizer localizer) : base(null, null)
        {
            var actionCommand = Editor.CreateCommonComboBox(localizer["COMMAND_MeasuringModulesRegistration"]);

            Visible = true;

            // Starts as Unchanged; the group invokes the command only after the state becomes
            // ToWrite.
            State = DataModel.ParameterState.Unchanged;
            ParameterAccessLevel = ParameterAccessLevel.Write;
            Editable = false;

            Values = new ObservableCollection<DataModel.ParameterValue>();
        }
    }
}
