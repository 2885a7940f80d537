/*
 * Defines the shared setup for a per-port TCP/UDP timeout. A derived class passes its port name
 * and receives a visible, basic-level parameter with one editable integer field that starts empty.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{

    /// <summary>
    /// Base for the per-port TCP/UDP timeout. It is a whole number from 10 to 65535.
    /// </summary>
    [AtCaptionLocalizationKey("AT_INTERFACES_TCP_UPD_TIMEOUT_CAPTION")]
    public abstract class TcpUdpTimeoutParameter : global::AtDataModel.Parameter
    {
        public string Port { get; }

        public TcpUdpTimeoutParameter(string port)
        {
            Port = port;
            Visible = true;
            ParType = ParTypes.USERENUM;
            State = ParStates.BASIC;
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    // Every port gets the same editable field with the same bounds. Unlike the
                    // DLMS address, no port is made read-only here.
                    Editable = true,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(10, 65535),
                    Value = null,

                }
            };
        }
    }
}
