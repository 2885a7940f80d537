/*
 * Binds the active communication profile parameter to COM1 under its own library key, reusing the
 * base constructor's editable two-choice combo box setup.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.Passwords;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

#nullable disable
namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.Interfaces.InterfaceExchange
{
    [AtLibraryKey("AT_INTERFACES_COM1_ACTIVE_COM_PORT")]
    public class Com1ActiveComPortParameter : ActiveComPortParameter
    {
        public Com1ActiveComPortParameter() : base("COM1") { }
    }
}
