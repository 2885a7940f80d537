/*
 * Defines the measuring-modules registration command as a parameter: a combo box captioned with
 * its localized name, visible, marked not in error, limited to the administrator access level and
 * not editable. It starts with an empty value list, and CommandsRegistrationParameterGroup acts on
 * its State rather than its values.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Commands.ModuleRegistration;

[AtLibraryKey($"AT_{nameof(CommandType.COMMAND_MEASURING_MODULES_REGISTRATION)}")]
[AtCaptionLocalizationKey("COMMAND_MeasuringModulesRegistration")]
public class CommandsRegistrationParameter : CommonParameter
{
    public CommandsRegistrationParameter(ICEStringLocalizer localizer) : base(null, null)
    {
        Editor.CreateCommonComboBox(localizer["COMMAND_MeasuringModulesRegistration"]);
        base.Visible = true;
        base.State = ParameterState.NotError;
        base.ParameterAccessLevel = ParameterAccessLevel.Administrator;
        base.Editable = false;

        base.Values = new ObservableCollection<ParameterValue>();
    }
}
