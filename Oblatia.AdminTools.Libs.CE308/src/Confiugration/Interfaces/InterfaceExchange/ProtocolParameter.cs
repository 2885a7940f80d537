/*
 * Defines the shared setup for a per-port protocol setting. A derived class passes its port name
 * to the constructor, which builds a visible, basic-level parameter holding one editable two-entry
 * combo box with no initial selection.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{

    /// <summary>
    /// Base for the per-port protocol choice, between DLMS/SPODES and automatic.
    /// </summary>
    [AtCaptionLocalizationKey("AT_INTERFACES_PROTOCOL_CAPTION")]
    public abstract class ProtocolParameter : global::AtDataModel.Parameter
    {
        public string Port { get; }

        public ProtocolParameter(string port)
        {
            Port = port;
            Visible = true;
            ParType = ParTypes.USERENUM;
            State = ParStates.BASIC;
            Values = new ObservableCollection<ParValue>()
            {
                new ParValue()
                {
                    // Unlike the DLMS address, no port is made read-only here, so the optical
                    // port's protocol stays editable too.
                    Editable = true,
                    EditorObj = Editor.CreateCommonComboBox(Main.GetString("AT_PROTOCOL_DlmsSpodes"),Main.GetString("AT_PROTOCOL_Auto")),
                    Value = null,
                }
            };
        }
    }
}
