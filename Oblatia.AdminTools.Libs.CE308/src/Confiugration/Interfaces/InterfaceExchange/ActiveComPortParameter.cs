/*
 * Supplies the shared base for each port's active communication profile parameter. A subclass
 * passes its port name, and the constructor builds a visible, basic-state, user-enum parameter.
 * The parameter holds one editable value with a combo box of two localized profile choices.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtCaptionLocalizationKey("AT_INTERFACES_ACTIVE_COM_PROFILE_CAPTION")]
    public abstract class ActiveComPortParameter : global::AtDataModel.Parameter
    {
        public string Port { get; }

        public ActiveComPortParameter(string port)
        {
            Port = port;
            Visible = true;
            ParType = ParTypes.USERENUM;
            State = ParStates.BASIC;
            // The value starts as null, so the combo box has no selection at construction.
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonComboBox(Main.GetString("AT_COM_PROFILE_Hdlc"),Main.GetString("AT_COM_PROFILE_TcpUdp")),
                    Value = null,
                }
            };
        }
    }
}
