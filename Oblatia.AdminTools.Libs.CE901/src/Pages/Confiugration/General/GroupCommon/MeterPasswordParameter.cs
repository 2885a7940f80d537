/*
 * Base for a meter password: a password editor whose value starts as an empty string rather than
 * null, so GeneralPage rejects a write of it as blank until something is entered.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901.Pages.Confiugration.General.GroupCommon
{
    public class MeterPasswordParameter : Parameter
    {
        public MeterPasswordParameter()
        {
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.ReaderWriter;
            State = ParameterState.Unknown;
            Values = [
                    new ParameterValue(){
                    Editable = true,
                    Editor = Editor.CreateCommonPasswordEditor(),
                    Value = ""
                }
            ];
        }
    }
}
