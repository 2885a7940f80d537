/*
 * Supplies the shared base for each port's DLMS address parameter. The constructor stores the port
 * name and builds one value whose integer editor is created with 16 and 16381, with editability
 * set by the port.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{

    [AtCaptionLocalizationKey("AT_INTERFACES_DLMS_ADDRESS_CAPTION")]
    public abstract class DlmsAddressParameter : global::AtDataModel.Parameter
    {
        public string Port { get; }

        public DlmsAddressParameter(string port)
        {
            Port = port;
            Visible = true;
            // The port name is compared exactly: only "OPTO" yields a read-only type and a
            // non-editable value, while "COM1" or "COM2" stay user-editable.
            ParType = port == "OPTO" ? ParTypes.READONLY : ParTypes.USERENUM;
            State = ParStates.BASIC;
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    Editable = port != "OPTO",
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(16, 16381),
                    Value = null,
                }
            };
        }
    }
}
