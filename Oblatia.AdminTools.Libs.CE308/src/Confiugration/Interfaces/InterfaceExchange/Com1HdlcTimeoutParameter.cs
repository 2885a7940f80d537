/*
 * Binds the HDLC timeout parameter to COM1 under its own library key; the base supplies one
 * editable integer value whose editor is created with 3 and 120.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_COM1_HDLC_TIMEOUT")]
    public class Com1HdlcTimeoutParameter: HdlcTimeoutParameter
    {
        public Com1HdlcTimeoutParameter() : base("COM1") { }
    }
}
