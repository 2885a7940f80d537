/*
 * Base for the backlight duration: one editable value that starts as null, with an integer editor
 * limited to 5 through 60, and State Unknown, so GeneralPage's Exchange skips it until its state
 * becomes Read.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901.Pages.Confiugration.General.GroupCommon
{
    public class DurationLcdBacklightParameter : Parameter
    {
        public DurationLcdBacklightParameter()
        {
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.ReaderWriter;
            State = ParameterState.Unknown;
            Values = [
                    new ParameterValue(){
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(5,60),
                    Value = null
                }
            ];
        }
    }
}
