/*
 * Binds the active communication profile parameter to COM2 under its own library key, reusing the
 * base constructor's editable two-choice combo box setup.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_COM2_ACTIVE_COM_PORT")]
    public class Com2ActiveComPortParameter : ActiveComPortParameter
    {
        public Com2ActiveComPortParameter() : base("COM2") { }
    }
}
