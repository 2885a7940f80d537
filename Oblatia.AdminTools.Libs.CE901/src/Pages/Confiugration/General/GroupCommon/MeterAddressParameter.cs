/*
 * Base for a meter address: one editable value that starts as null, with an integer editor from 0
 * to 999999999. Before writing, GeneralPage pads an all-digit address with leading zeros to the
 * fixed address length.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901.Pages.Confiugration.General.GroupCommon
{
    public class MeterAddressParameter : Parameter
    {
        public MeterAddressParameter()
        {
            Visible = true;
            ParameterAccessLevel = ParameterAccessLevel.ReaderWriter;
            State = ParameterState.Unknown;
            Values = [
                    new ParameterValue(){
                    Editable = true,
                    Editor = Editor.CreateCommonNumberEditorIntValue(0,999999999),
                    Value = null
                }
            ];
        }
    }
}
