/*
 * Parameter for measuring module registration: a single non-editable value with a combo box and
 * Value 0. Having no HES_FUNC_NAME, it is invoked by CommandPage.Exchange under a fixed name with
 * no argument.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CE401.Pages.Commands
{
    [AtLibraryKey("AT_COMMAND_MEASURING_MODULES_REGISTRATION")]
    public class CommandsRegistrationParameter : Parameter
    {
        public CommandsRegistrationParameter(ICEStringLocalizer localizer)
        {
            var comboBox = Editor.CreateCommonComboBox(localizer["COMMAND_MeasuringModulesRegistration"]);

            Visible = true;
            State = ParStates.NEED_EXCH;
            ParType = ParTypes.ENUM;
            Editable = false;

            Values = new System.Collections.ObjectModel.ObservableCollection<ParValue>() { new ParValue() { EditorObj = comboBox, Value = 0 } };
        }
    }
}
