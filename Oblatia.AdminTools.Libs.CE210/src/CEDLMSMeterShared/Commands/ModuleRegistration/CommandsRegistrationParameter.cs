/*
 * Read-only command row, visible only to administrators, for the measuring modules registration
 * command. It starts in the SUCCESS state with an empty value list, and
 * CommandsRegistrationParameterGroup invokes it once its state turns EDITED.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.ModuleRegistration;

[AtLibraryKey("AT_COMMAND_MEASURING_MODULES_REGISTRATION")]
[AtCaptionLocalizationKey("COMMAND_MeasuringModulesRegistration")]
public class CommandsRegistrationParameter : CommonParameter
{
    public CommandsRegistrationParameter(ICEStringLocalizer localizer)
        : base(null, null)
    {
        _ = Editor.CreateCommonComboBox(localizer["COMMAND_MeasuringModulesRegistration"]);

        Visible = true;
        State = ParameterState.SUCCESS;
        // Administrator level with Editable false.
        ParameterAccessLevel = ParameterAccessLevel.Administrator;
        Editable = false;
        Values = new ObservableCollection<ParameterValue>();
    }
}
