/*
 * Supplies the shared base for each port's HDLC timeout parameter. The constructor stores the port
 * name and builds a visible, basic-state, user-enum parameter with one editable integer value, set
 * up the same for every port.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{

    [AtCaptionLocalizationKey("AT_INTERFACES_HDLC_TIMEOUT_CAPTION")]
    public abstract class HdlcTimeoutParameter : global::AtDataModel.Parameter
    {
        public string Port { get; }

        public HdlcTimeoutParameter(string port)
        {
            Port = port;
            Visible = true;
            ParType = ParTypes.USERENUM;
            State = ParStates.BASIC;
            // The value starts as null, and the number editor is created with 3 and 120 as its
            // integer arguments.
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(3, 120),
                    Value = null,

                }
            };
        }
    }
}
